using UnityEngine;

/// <summary>
/// The level's heads-up display: enemies alive, bullets left, and the complete and fail panels.
/// </summary>
public class HUDScript : MonoBehaviour {

	public TextMesh zombieCountText;
	public TextMesh bulletsText;
	public GameObject bulletsDisplay;
	public GameObject levelCompletePanel;
	public GameObject levelFailPanel;
	public Collider buttonsCollider;
	public int maxBullets;
	public int counterBullet;

	void Start () {
		// A new level starts with neither panel shown.
		Constant.isLevelCompletedShown = false;
		Constant.isLevelFailedShown = false;
	}

	public void setZombieCount () {
		zombieCountText.text = Constant.AliveEnemyCount.ToString();
	}

	public void showLevelCompletePanel () {
		levelCompletePanel.SetActive(true);
		Constant.isLevelCompletedShown = true;
	}

	public void showLevelFailPanel () {
		levelFailPanel.SetActive(true);
		Constant.isLevelFailedShown = true;
		((GameplayScript)FindObjectOfType(typeof(GameplayScript))).hasLevelFaild = true;
	}

	public void FireBulletButtonPressed () {
		bulletsText.text = (maxBullets - counterBullet).ToString();
	}

	/// <summary>
	/// Makes the bullets display blink, once no shot is left.
	/// </summary>
	public void startFading () {
		if (bulletsDisplay.GetComponent<FadeInAndOutAnimation>() == null) {
			bulletsDisplay.AddComponent<FadeInAndOutAnimation>();
		}
	}

	public void updateHudText () {
		setZombieCount();
		FireBulletButtonPressed();
	}
}
