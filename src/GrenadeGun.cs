/*
 * Shotgun-style launcher: each FireBullet call uses one of maxBullets shots but spawns three
 * pooled bullets at the hands' fire point. They are sent along the aim line and 0.4 above and
 * below it. The HUD is found by tag in Start, so it must exist before firing, and after each shot
 * it gets the shot counts, or it fades when the gun is empty.
 */
using UnityEngine;

public class GrenadeGun : MonoBehaviour {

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
	

	
	void Start () {
		
		mHud = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUDScript> ();
		
		
	}
	
	public void FireBullet () {
		

		
		if(maxBullets > counterBullet) {
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 pos = gameObject.transform.FindChild("hands").FindChild("FirePositionShotGun").position;
			
			//Instantiate Three Grenades
			
			Bullet grenadeOne = ObjectPool.Spawn(BulletPrefab, pos, transform.rotation);
			
			grenadeOne.resetBullet ();
			Bullet grenadeTwo = ObjectPool.Spawn(BulletPrefab, pos, transform.rotation);
			
			grenadeTwo.resetBullet ();
			Bullet grenadeThree = ObjectPool.Spawn(BulletPrefab, pos, transform.rotation);

			grenadeThree.resetBullet ();
			//Give them Forces with their respective Vectors
			
			Vector2 velocityVectorOne = new Vector3((pos - this.transform.position).normalized.x,(pos - this.transform.position).normalized.y, 0);		
			Vector2 velocityVectorTwo = new Vector3((pos - this.transform.position).normalized.x,(pos - this.transform.position).normalized.y + 0.4f, 0);
			Vector2 velocityVectorThree = new Vector3((pos - this.transform.position).normalized.x,(pos - this.transform.position).normalized.y - 0.4f, 0);
			
			grenadeOne.gameObject.rigidbody2D.AddForce(velocityVectorOne*bulletSpeed, ForceMode2D.Impulse);
			grenadeTwo.gameObject.rigidbody2D.AddForce(velocityVectorTwo*bulletSpeed, ForceMode2D.Impulse);	
			grenadeThree.gameObject.rigidbody2D.AddForce(velocityVectorThree*bulletSpeed, ForceMode2D.Impulse);
			
			// totalBullets rises by one per trigger pull, not per grenade.
			Constant.totalBullets++;
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed ();
		} else {
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
		
		
		
		
		
	}
	
	public void fireSubGun(GameObject gun) {
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().ShotGunFire();
		}
	}
	
}
