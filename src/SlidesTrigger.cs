/*
 * Pressure button that, on its first hit by an enemy, bullet, head, spikes or hanging object,
 * slides back 1 unit, turns its collider off and starts buttonPressed on every listed slide.
 */
using UnityEngine;

public class SlidesTrigger : MonoBehaviour {

	// Use this for initialization
	public MoveAbleSlide[] moveAbleSlidesList;
	
	private bool isPressed = false;
	public int tutorialStep;
	void Start () {
	
	}

	void OnCollisionEnter2D (Collision2D colObj) {
		// isPressed keeps the button to one press, whichever of these hits it.
		if (!isPressed && 
			    ((colObj.gameObject.tag == "enemy") || 
				(colObj.gameObject.tag == "Bullet") || 
				(colObj.gameObject.tag == "Head") || 
				(colObj.gameObject.tag == "Spikes") || 
				(colObj.gameObject.tag == "HangObject"))) {
			isPressed = true;
			// The button moves against its facing: with positive x scale it moves -1, and when
			// mirrored it moves +1.
			if (gameObject.transform.localScale.x > 0) {

				iTween.MoveBy(gameObject, iTween.Hash("x", -1f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}
			else {
				iTween.MoveBy(gameObject, iTween.Hash("x", 1f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}
			gameObject.collider2D.enabled = false;
			foreach (MoveAbleSlide component in moveAbleSlidesList) {
				// These coroutines run on this trigger, so they stop if this object is
				// deactivated.
				StartCoroutine(component.buttonPressed());
			}
		}
		// Runs on every collision, not just the press; the saved tutorial flag keeps it from
		// advancing more than once.
		if(GameObject.FindGameObjectWithTag("TutorialHandler") != null && !PreferenceManager.getHasTutorialPlayed(tutorialStep) && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == tutorialStep){
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
			PreferenceManager.setTutorialPlayed(tutorialStep);
		}
	}
}
