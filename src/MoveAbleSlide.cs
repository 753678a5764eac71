/*
 * Slide moved by SlidesTrigger: buttonPressed waits 1 s, then glides linearly for 2 s to the local
 * position, and advances tutorial level 3 the first time.
 */
using UnityEngine;
using System.Collections;

public class MoveAbleSlide : MonoBehaviour {

	// Use this for initialization
	public Vector3 position;
	void Start () {
	
	}

	public IEnumerator buttonPressed() {
		yield return new WaitForSeconds(1);

		 
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "islocal", true, "time", 2f, "easetype", iTween.EaseType.linear));

		if(!PreferenceManager.getHasTutorialPlayed(3) && GameObject.FindGameObjectWithTag("TutorialHandler") != null && 
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 3){
			
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
			PreferenceManager.setTutorialPlayed(3);
		}
	}

}
