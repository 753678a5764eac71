/*
 * Holds a level's tutorial steps as children named step1, step2 and so on. Start shows the panel
 * when the current level's tutorial has not been played, and progress is forwarded to the active
 * step.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	// Use this for initialization
	public int level;
	public GameObject tutorialPanel;
	void Start () {
		if (!PreferenceManager.getHasTutorialPlayed (Constant.CURRENT_LEVEL)) {
			tutorialPanel.SetActive(true);
		}
	}

	/// <summary>
	/// The parameter hides the level field and picks the step child to advance; nothing happens
	/// unless that child exists, is active and has a TutorialStep.
	/// </summary>
	public void moveNext (int level) {
		if (transform.FindChild ("step" + level) != null && transform.FindChild ("step" + level).gameObject.activeSelf && transform.FindChild ("step" + level).gameObject.GetComponent<TutorialStep> () != null) {
			transform.FindChild ("step" + level).gameObject.GetComponent<TutorialStep> ().moveNext ();
		}
	}

	public int getCurrentStep () {
		int step = 1;
		for (int i = 0;i < transform.childCount;i++) {
			// Returns the first active step with a TutorialStep, e.g. 2 when step1 is off and
			// step2 is on, or 1 if none.
			if (transform.FindChild ("step" + (i+1)).gameObject.activeSelf && transform.FindChild ("step" + (i+1)).gameObject.GetComponent<TutorialStep> () != null) {
				step = i+1; 
				break;
			}
		}
		return step;
	}

	public void reset () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
		transform.FindChild ("step1").gameObject.SetActive (true);
	}

}
