using UnityEngine;

public static class UtilMethods {

	/// <summary>
	/// The angle of the line from "from" to target, in radians.
	/// </summary>
	public static float getAngle (Vector3 target, Vector3 from) {
		return Mathf.Atan2(target.y - from.y, target.x - from.x);
	}
}
