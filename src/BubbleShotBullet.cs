using UnityEngine;

/// <summary>
/// A balloon shot: what it catches is carried away upward with it.
/// </summary>
public class BubbleShotBullet : MonoBehaviour {

	public float riseSpeed = 2f;

	public void attachBaloon (GameObject obj) {
		obj.transform.parent = transform;
		rigidbody2D.velocity = new Vector2(0, riseSpeed);
	}
}
