using UnityEngine;

public class FireHeroScript : MonoBehaviour {

	FireGangsterScript fireGangsterScript;
	// Use this for initialization
	void Start () {
		fireGangsterScript=GameObject.Find("SecurityGuard").GetComponent<FireGangsterScript>();
	}

	/// <summary>
	/// The collider is disabled first so the hero's touch starts the guard's countdown only once.
	/// </summary>
	void OnCollisionEnter2D(Collision2D colObj)
	{
		if(colObj.gameObject.tag.Equals("Hero"))
		{
			transform.GetComponent<BoxCollider2D>().enabled=false;
			fireGangsterScript.killGangster();
		}
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
