/*
 * Drives a civilian or the player figure by what hits it: bullets, security bullets and spikes
 * kill it, while a balloon shot shrinks it, attaches a balloon and turns it into a frozen ragdoll.
 * Start caches three death sounds and turns off collisions with civilians and enemies. die and
 * attachBallon both end in ActivateRagDoll, which swaps the animated figure for the ragdoll. Only
 * die shows the level-fail panel.
 */
using UnityEngine;

public class Civilian : MonoBehaviour {
	
	public GameObject animatedEnemy;
	public GameObject Chair;
	public GameObject table;
	public GameObject ragdoll;
	
	public GameObject blast;
	public GameObject eye;
	private AudioSource audio1;
	private AudioSource audio2;
	private AudioSource audio3;
	
	public bool isPlayer;
	public bool isAlive = true;
	public float scaleFactorX = 7f;
	public float scaleFactorY = 14f;

	// Use this for initialization
	void Start () {
		// Needs an EnemyDieSound object whose first three children each have an AudioSource.
		GameObject dieAudio = GameObject.Find("EnemyDieSound");
		audio1 = dieAudio.transform.GetChild(0).audio;
		audio2 = dieAudio.transform.GetChild(1).audio;
		audio3 = dieAudio.transform.GetChild(2).audio;
		foreach (GameObject civObject in GameObject.FindGameObjectsWithTag("Civilian")) {
			Physics2D.IgnoreCollision (collider2D, civObject.collider2D);
		}
		foreach (GameObject enObject in GameObject.FindGameObjectsWithTag("enemy")) {
			Physics2D.IgnoreCollision (collider2D, enObject.collider2D);
		}
		
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		
		// Plain bullets kill only non-players; security bullets below kill only the player.
		if (colObj.gameObject.tag == "Bullet" && isPlayer == false) {
			
			die ();
			
		}
		if (colObj.gameObject.tag == "BaloonShot") {
			if(!PreferenceManager.getHasTutorialPlayed(6) && GameObject.FindGameObjectWithTag("TutorialHandler") != null && 
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 6){

				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
				PreferenceManager.setTutorialPlayed(6);
			}
			attachBallon(colObj);
			
		}
		if (colObj.gameObject.tag == "TagSecuirtyBullet") {
			if (isPlayer == true) {
				colObj.gameObject.SetActive(false);
				die();
			}
			
		}
		if (colObj.gameObject.tag == "Spikes") {
			if (Chair != null) {
				Chair.SetActive(true);
			}
			if (table != null) {
				table.SetActive(true);
			}
			die();
		}
	}

	public void attachBallon (Collision2D colObj) {
		iTween.ScaleTo (gameObject, new Vector3(0.03f, 0.03f, 0f), 2);
		colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		enablePhysics(false);
		ActivateRagDoll();
	}

	private void playSound() {
		// Integer Range(0, 3) gives 0, 1 or 2: 0 plays audio1, 2 plays audio2 and 1 plays audio3.
		int rand = UnityEngine.Random.Range(0, 3);
		if (rand == 0) {
			audio1.Play();
		} else if (rand == 2) {
			audio2.Play ();
		} else {
			audio3.Play ();
		}
	}

	public void die () {
		// isAlive keeps the fail panel to the first death.
		if (isAlive) {
			ActivateRagDoll ();
			isAlive = false;
			GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUDScript> ().showLevelFailPanel ();
			blast.SetActive(true);
		}
	}

	public void ActivateRagDoll() {
		rigidbody2D.isKinematic = true;
		rigidbody2D.gravityScale = 0;
		collider2D.enabled = false;

		// A negative parent x scale means the figure is mirrored; negating it, e.g. -1 to 1, faces
		// the ragdoll the default way, and z is forced to 1.
		if (animatedEnemy.transform.parent.transform.localScale.x < 0) {
			animatedEnemy.transform.parent.transform.localScale = new Vector3 (-1*animatedEnemy.transform.parent.transform.localScale.x, animatedEnemy.transform.parent.transform.localScale.y, 1);
		}
		playSound ();
		animatedEnemy.SetActive (false);
		ragdoll.SetActive (true);
		blast.SetActive(true);
		if (isPlayer) {
			ragdoll.transform.parent.transform.parent.transform.FindChild("topCenter").gameObject.SetActive(false);
		}
	}

	public void enablePhysics(bool status) {
		// true makes each ragdoll part dynamic with its collider on; false, as attachBallon uses,
		// freezes each part and turns its collider off.
		for(int i=0;i<ragdoll.transform.childCount;i++) {
			ragdoll.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
			ragdoll.transform.GetChild(i).gameObject.collider2D.enabled = status;
		}
	}
}
