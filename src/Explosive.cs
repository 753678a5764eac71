/*
 * Runs a delayed, growing blast: explode shakes the object, waits delayBeforeExplode, widens its
 * CircleCollider2D in fifths and destroys the object. Once growth begins, any living enemy-tagged
 * Enemy it touches is told to explode.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour {

	// Use this for initialization
	public float rediousOfImpact;
	public float delayBeforeExplode;
	public float explodeTime;
	private bool isExploding = false;
	public GameObject blast;
	void Start () {
	}

	//We are assuming that completion of explosion takes about 0.25sec : Might have to adjust the re diou s of explosion time
	public IEnumerator explode() {

		if (blast != null) {
			blast.SetActive(true);
		}
		// Unparenting stops the blast from following its old parent.
		transform.parent = null;
		iTween.ShakeRotation (gameObject, new Vector3(0,0,1),delayBeforeExplode);
		yield return new WaitForSeconds(delayBeforeExplode);
		// Radius and time are split into fifths: with rediousOfImpact 5 and explodeTime 1 the
		// radius grows by 1 every 0.2 s, and the object lasts 1 s longer after that.
		float integralIncrementInRadius = rediousOfImpact/5 ;
		float explodeImpactTimeDelta = explodeTime/5;
		float explodeDuration = 0;
		CircleCollider2D collider = GetComponent<CircleCollider2D>();
		isExploding = true;

		while(collider.radius < rediousOfImpact ) {
			collider.radius += integralIncrementInRadius;
			explodeDuration += explodeImpactTimeDelta;
			yield return new WaitForSeconds(explodeImpactTimeDelta);
		}
		yield return new WaitForSeconds(1);
		Destroy (gameObject);
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "enemy" && colObj.gameObject.GetComponent<Enemy> () != null && colObj.gameObject.GetComponent<Enemy> ().isAlive) {
			if (isExploding) {
				colObj.gameObject.GetComponent<Enemy> ().explode ();
			}
		}
	}
}
