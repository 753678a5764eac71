using UnityEngine;

/// <summary>
/// A pooled shot; the pool hands the same object out again, so each use starts from rest.
/// </summary>
public class Bullet : MonoBehaviour {

	public void resetBullet () {
		// Pistol shots fly on a 2D body, tank shots on a 3D one.
		if (rigidbody2D != null) {
			rigidbody2D.velocity = Vector2.zero;
		}
		if (rigidbody != null) {
			rigidbody.velocity = Vector3.zero;
		}
	}
}
