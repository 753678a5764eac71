/*
 * Prop that, with enableBaloonShot on, shrinks and gets a balloon attached, and that
 * activatePhysics can later make physical.
 */
using UnityEngine;

public class PhysicsBody : MonoBehaviour {

	// Use this for initialization
	public bool enableBaloonShot;
	public float scaleFactorX = 7f;
	public float scaleFactorY = 14f;
	void Start () {
		
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		if (enableBaloonShot && colObj.gameObject.tag == "BaloonShot") {
			// The defaults 7 and 14 shrink it to about (0.14, 0.07) over 2 s.
			iTween.ScaleTo(gameObject, new Vector3(1.0f/scaleFactorX, 1.0f/scaleFactorY, 0f), 2f);
			colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		}
	}

	public void activatePhysics() {
		collider2D.enabled = true;
		gameObject.AddComponent<Rigidbody2D>();
	}
}
