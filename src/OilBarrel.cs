/*
 * Barrel that, once struck by a Bullet, Head or enemy, waits delayBeforeExplode, drops its
 * physics, hides its sprite and hands over to its Explosive.
 */
using UnityEngine;
using System.Collections;

public class OilBarrel : MonoBehaviour {

	// Use this for initialization
	// time after what the bullet should explode after it is fired
	public float delayBeforeExplode ;
	
	public Explosive explosive;
	
	public bool isExploding = false;

	private bool isHit = false;


	void Start () {
		
		
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		if (!isHit) {
			if((colObj.gameObject.tag == "Bullet") || (colObj.gameObject.tag == "Head") || (colObj.gameObject.tag == "enemy")){
				if(!isExploding) {
					// Both flags are set together so later collisions cannot start a second
					// countdown.
					isHit = true;
					isExploding = true;
					StartCoroutine(bulletHit());
				}
			}
		}
	}
	
	
	IEnumerator bulletHit () {
		yield return new WaitForSeconds (delayBeforeExplode);
		Destroy (rigidbody2D);
		// The check lets a barrel with no SpriteRenderer explode too.
		if (gameObject.GetComponent<SpriteRenderer> () != null) {
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		}
		explosive.gameObject.SetActive (true);

		StartCoroutine (explosive.explode ());
		
	}

}
