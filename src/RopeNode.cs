/*
 * Rope anchor that, when a Bullet hits it, deactivates itself and turns off the colliders of every
 * sibling tagged Rope.
 */
using UnityEngine;

public class RopeNode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		if(colObj.gameObject.tag == "Bullet"){

			gameObject.SetActive (false);

			for(int i = 0; i < transform.parent.childCount; i++){
				if(transform.parent.GetChild(i).gameObject.tag == "Rope") {
					transform.parent.GetChild(i).gameObject.collider2D.enabled = false;
				}
			}


		}
	}
}
