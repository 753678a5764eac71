using UnityEngine;

/// <summary>
/// Turns the hero's upper body toward the aim stick and shows the aim light.
/// </summary>
public class PlayerControlScript : MonoBehaviour {

	public GameObject redLight;
	private float aimAngle;
	private bool isFacingLeft;

	public void setTopRotation (Vector3 stickPosition, Vector3 basePosition, float horizontal) {
		if (!Constant.canUserAim) {
			return;
		}
		aimAngle = Mathf.Rad2Deg * UtilMethods.getAngle(stickPosition, basePosition);
		applyRotation();
	}

	public void ChangeRotationOnPlayerAngle () {
		isFacingLeft = false;
		applyRotation();
	}

	public void ChangeRotationOnPlayerChange () {
		isFacingLeft = true;
		applyRotation();
	}

	public void showRedLight () {
		redLight.SetActive(true);
	}

	private void applyRotation () {
		// The rig is mirrored while the hero faces left, so the body turns the mirrored way.
		transform.localRotation = Quaternion.Euler(0, 0, isFacingLeft ? 180 - aimAngle : aimAngle);
	}
}
