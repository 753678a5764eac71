using UnityEngine;

/// <summary>
/// The level's pause panel; it also carries out a gangster's shot.
/// </summary>
public class PauseScript : MonoBehaviour {

	public void launchStrike (GameObject target, GameObject shooter) {
		target.GetComponent<Civilian>().die();
	}
}
