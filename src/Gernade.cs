/*
 * Grenade that explodes through its Explosive, either after DefaultTimeToexplode or after
 * delayBeforeExplode once it strikes a hero, enemy or balloon. A hit on an Enemy only ragdolls
 * that enemy and leaves the grenade flying. Any other such hit freezes the grenade, sticks it to
 * the target 0.1 s later and starts bulletHit. isHit is the shared flag that blocks the timed
 * explosion and repeat hits.
 */
using UnityEngine;
using System.Collections;

public class Gernade : MonoBehaviour {

	// Use this for initialization
	// time after what the bullet should explode after it is fired
	public float delayBeforeExplode ;

	public Explosive explosive;

	public bool isExploding = false;

	private bool isHit = false;
	//time for normal explode expression
	public float DefaultTimeToexplode;

	void Start () {
	
		StartCoroutine(normalExplode ());
	}

	IEnumerator normalExplode(){
		yield return new WaitForSeconds(DefaultTimeToexplode);
		// Skipped when a hit already started bulletHit, so the grenade explodes once.
		if(!isHit){
			defaultExplode();
		}
	}


	void OnCollisionEnter2D (Collision2D colObj) {
		if(!isHit){
			if((colObj.gameObject.tag == "Hero") || (colObj.gameObject.tag == "enemy") || (colObj.gameObject.GetComponent<Ballon>() != null)){
				if (colObj.gameObject.GetComponent<Enemy>() != null) {
				
							colObj.gameObject.GetComponent<Enemy>().ActivateRagDoll();
							if (GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(5) 				&& GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5) {

					
								PreferenceManager.setTutorialPlayed(5);
								GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);

							}
				
							// Returning before isHit is set keeps the grenade live, so it can
							// still hit something else or time out.
							return;
						}
						if (!isHit) {
							isHit = true;
							Destroy (rigidbody2D);
							collider2D.enabled = false;

							StartCoroutine(bulletHit());
							StartCoroutine (stop (colObj.transform, 0.1f));
						}
					
	
			}
		}
	}

	IEnumerator stop(Transform parent, float delay){
		yield return new WaitForSeconds(delay);
		isHit = true;
		Destroy (rigidbody2D);
		collider2D.enabled = false;
		
		
		transform.parent = parent;
		if(parent.gameObject.GetComponent<Ballon>()!=null){
			
			// The inverse scale undoes the balloon's scale: a balloon at (2, 4) gives the grenade
			// (0.5, 0.25).
			transform.localScale = new Vector3(1/parent.transform.localScale.x, 1/parent.transform.localScale.y, 1);
		}
		
	}

	
	IEnumerator bulletHit () {
		if(isHit){
			
			yield return new WaitForSeconds(delayBeforeExplode);
			Destroy (rigidbody2D);
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			explosive.gameObject.SetActive (true);
			// A grenade stuck to a balloon is detached before the blast starts.
			if (transform.parent.gameObject.GetComponent <Ballon>() != null) {
				transform.parent = null;
			}
			StartCoroutine (explosive.explode ());
		}
	}

	void defaultExplode() {
		isHit = true;
		Destroy (rigidbody2D);
		collider2D.enabled = false;
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		explosive.gameObject.SetActive (true);
		StartCoroutine (explosive.explode ());
	}



}
