using UnityEngine;

/// <summary>
/// A second gun beside the main one; it shoots from its FirePosition child, away from its pivot.
/// </summary>
public class SubFireScript : MonoBehaviour {

	public Bullet BulletPrefab;
	public float bulletSpeed;

	public void Fire () {
		Vector3 pos = transform.FindChild("FirePosition").position;
		fireAlong(pos, (pos - transform.position).normalized);
	}

	/// <summary>
	/// Three shots in a fan, tilted 0.4 up and down as the grenade gun does.
	/// </summary>
	public void ShotGunFire () {
		Vector3 pos = transform.FindChild("FirePosition").position;
		Vector3 direction = (pos - transform.position).normalized;
		fireAlong(pos, direction);
		fireAlong(pos, new Vector3(direction.x, direction.y + 0.4f, 0));
		fireAlong(pos, new Vector3(direction.x, direction.y - 0.4f, 0));
	}

	private void fireAlong (Vector3 pos, Vector2 direction) {
		Bullet bullet = ObjectPool.Spawn(BulletPrefab, pos, transform.rotation);
		bullet.resetBullet();
		bullet.gameObject.rigidbody2D.AddForce(direction * bulletSpeed, ForceMode2D.Impulse);
	}
}
