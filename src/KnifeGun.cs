/*
 * Fires one pooled knife per shot while shotCounter is below maxShots. The knife is pushed from
 * the FirePosition child along the line from the gun to its first child, and the count goes to the
 * HUD. When the gun is empty the HUD fades.
 */
using UnityEngine;

public class KnifeGun : MonoBehaviour {

	public int maxShots;
	public Knife knifePrefab;
	public int shotCounter;
	public float knifeSpeed;
	private float AngleOffset;


	[SerializeField]
	private GameObject top1;
	[SerializeField]
	private GameObject top2;
	/// <summary>
	/// Not looked up in Start, so it must be assigned on the component before FireBullet is called.
	/// </summary>
	public HUDScript mHud;



	void Start () {
	}

	public void FireBullet () {
		Vector3 bulletPos = gameObject.transform.GetChild (0).position;
		Vector3 direction = bulletPos - this.transform.position;
		Vector3 direction2d = direction.normalized;
		Vector2 velocityVector = new Vector2(direction2d.x,direction2d.y);

		if(maxShots > shotCounter) {
			shotCounter++;
			Vector3 pos = gameObject.transform.FindChild("FirePosition").position;
			Knife knifeBullet = ObjectPool.Spawn(knifePrefab, pos, transform.rotation);
			knifeBullet.transform.rotation = gameObject.transform.rotation;
			
			knifeBullet.speed = this.knifeSpeed;
			knifeBullet.gameObject.rigidbody2D.AddForce(velocityVector*this.knifeSpeed, ForceMode2D.Impulse);
			// The fire sound plays only when music is enabled.
			if(Constant.isMusicEnabled) {
				audio.Play();
			}
			
			mHud.maxBullets = maxShots;
			mHud.counterBullet = shotCounter;
			mHud.FireBulletButtonPressed ();
		} else {
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
		
		
	}

	public void fireSubGun(GameObject gun) {
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().Fire();
		}
	}

}
