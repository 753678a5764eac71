using UnityEngine;

public class FireGernade : MonoBehaviour {
	public GameObject gernade;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Places the grenade at the first object tagged "enemy", using local coordinates.
	/// </summary>
	public void onGernadePressed(){
		gernade.SetActive (true);
		GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
		gernade.transform.localPosition=enemy.transform.localPosition;
	}
}
