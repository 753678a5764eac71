using UnityEngine;

/// <summary>
/// An enemy of the level: a bullet, a grenade or an explosion kills it, once, and the level counts
/// the kill.
/// </summary>
public class Enemy : MonoBehaviour {

	public bool isAlive = true;

	void OnCollisionEnter2D (Collision2D colObj) {
		if (colObj.gameObject.tag == "Bullet") {
			ActivateRagDoll();
		}
	}

	public void ActivateRagDoll () {
		kill();
	}

	public void explode () {
		kill();
	}

	private void kill () {
		if (isAlive) {
			isAlive = false;
			gameObject.SetActive(false);
			((GameplayScript)FindObjectOfType(typeof(GameplayScript))).OnEnemyKilled();
		}
	}
}
