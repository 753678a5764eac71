/*
 * Thrown knife that ignores objects tagged CivilianParent, does nothing on walls, and sticks into
 * enemy, Head or Spikes objects that carry no Enemy component.
 */
using UnityEngine;
using System.Collections;

public class Knife : MonoBehaviour {

	// Use this for initialization
	private bool isHit = false;
	public float speed;	
	void Start () {
		foreach (GameObject civilian in GameObject.FindGameObjectsWithTag("CivilianParent")) {
			Physics2D.IgnoreCollision(collider2D, civilian.collider2D);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "ReflectingWall" || colObj.gameObject.tag == "ConcreteWall") {
		} else if (colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Head" || colObj.gameObject.tag == "Spikes") {
			 if(colObj.gameObject.GetComponent<Enemy>() == null) {
				StartCoroutine (stop (colObj.transform, 0f));
			}
			
		}
	}

	
	IEnumerator stop(Transform parent, float delay){
		yield return new WaitForSeconds(delay);
		isHit = true;
		Destroy (rigidbody2D);
		collider2D.enabled = false;
		transform.parent = parent;
		// On a Head the knife is snapped to the head's origin.
		if (parent.tag == "Head") {
			transform.localPosition = new Vector3(0,0,transform.localPosition.z);
		}
		// Dividing by lossyScale cancels the new parent's scale: under a parent at scale 2 the
		// local scale becomes 0.5, leaving a world scale of about 1.
		transform.localScale = new Vector3(transform.localScale.x/transform.lossyScale.x, transform.localScale.y/transform.lossyScale.y, 1);
	}
}
