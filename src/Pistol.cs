/*
 * Single-shot pistol: while counterBullet is below maxBullets, FireBullet spawns one pooled bullet
 * at the hands' fire point and pushes it with ForceApplied. It then plays the smoke animation and
 * reports the counts to the HUD.
 */
using UnityEngine;

public class Pistol : MonoBehaviour {

	[SerializeField]
	private tk2dSpriteAnimator SmokeAnimator;

	public int maxBullets;
	public Bullet BulletPrefab;
	public int counterBullet;
	public float bulletSpeed;
	private float AngleOffset;


	[SerializeField]
	private GameObject top1;
	[SerializeField]
	private GameObject top2;
	private HUDScript mHud;
	public float ForceApplied= 20000f;



	void Start () {

		mHud = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUDScript> ();

	}



	public void FireBullet () {
		// Aim runs from the gun's origin toward the 1smoke child.
		Vector3 fromPos = gameObject.transform.FindChild("1smoke").transform.position;
		Vector3 direction = fromPos - this.transform.position;
		Vector3 direction2d = direction.normalized;
		Vector2 velocityVector = new Vector2(direction2d.x,direction2d.y);

		if(maxBullets > counterBullet) {
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 pos = gameObject.transform.FindChild("hands").FindChild("FirePosition").position;
			Bullet bullet = ObjectPool.Spawn(BulletPrefab, pos, transform.rotation);
			bullet.resetBullet ();
			// The impulse uses ForceApplied; bulletSpeed plays no part here.
			bullet.gameObject.rigidbody2D.AddForce(velocityVector*ForceApplied, ForceMode2D.Impulse);

			Constant.totalBullets++;
			mHud.updateHudText ();
			SmokeAnimator.gameObject.SetActive(true);
			SmokeAnimator.Play();
			// Assigned, not added, so each shot replaces the handler; the handler hides the smoke
			// object when the clip ends.
			SmokeAnimator.AnimationCompleted = HitCompleteDelegate;
			
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed ();
		} else {
			// When the gun is empty only the bullet-animation flag is set; the HUD is not faded as
			// it is in GrenadeGun and KnifeGun.
			Constant.enableBulletAnimation = true;
		}



	}

	private void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		sprite.gameObject.SetActive(false);
	}
	
	public void fireSubGun(GameObject gun) {
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().Fire();
		}
	}

}
