using UnityEngine;

public class TutorialCollisionHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Name and signature match no Unity callback, so this is never called by the engine.
	/// </summary>
	void OnTiggerEnter (Collision collision) {
		Debug.LogError (collision.gameObject.name);
	}
}
