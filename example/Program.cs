// The start: does the host's part for one gameplay level on the engine stand-in. It builds the
// objects a level scene holds, plays the level with scripted input and prints what happens.
using System;
using System.Reflection;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
	{
		var o = new GameObject(name);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
		{
			o.tag = tag;
		}
		return o;
	}

	// Sets a field as the editor would, private serialized ones included.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Main()
	{
		EngineHost.NewScene();

		// The HUD, with its texts and both panels hidden.
		GameObject hudObject = Make("HUD", tag: "HUD");
		HUDScript hud = hudObject.AddComponent<HUDScript>();
		hud.zombieCountText = Make("ZombieCount", hudObject).AddComponent<TextMesh>();
		hud.bulletsText = Make("Bullets", hudObject).AddComponent<TextMesh>();
		hud.bulletsDisplay = Make("BulletIcon", hudObject);
		hud.bulletsDisplay.AddComponent<tk2dSprite>();
		hud.levelCompletePanel = Make("LevelComplete", hudObject);
		hud.levelFailPanel = Make("LevelFail", hudObject);
		hud.levelCompletePanel.SetActive(false);
		hud.levelFailPanel.SetActive(false);
		hud.buttonsCollider = Make("Buttons", hudObject).AddComponent<Collider>();

		GameObject dieSound = Make("EnemyDieSound");
		for (int i = 0; i < 3; i++)
		{
			Make("Sound" + i, dieSound).AddComponent<AudioSource>();
		}

		// Two enemies ahead of the hero, at the height of the gun.
		GameObject enemies = Make("Enemies");
		foreach (float x in new[] { 6f, 9f })
		{
			GameObject enemy = Make("Enemy" + x, enemies, "enemy", x, 1);
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<BoxCollider2D>();
		}
		GameplayScript level = Make("Gameplay").AddComponent<GameplayScript>();
		level.enemyContainer = enemies;
		level.hud = hud;

		// The hero: body, rig, ragdoll and blast, and the upper body that holds the pistol.
		GameObject player = Make("Player");
		GameObject hero = Make("Hero", player, "Hero");
		hero.AddComponent<Rigidbody2D>().gravityScale = 0;
		hero.AddComponent<BoxCollider2D>();
		hero.AddComponent<AudioSource>();
		Civilian civilian = hero.AddComponent<Civilian>();
		civilian.isPlayer = true;
		GameObject rig = Make("Rig", hero);
		rig.AddComponent<Puppet2D_GlobalControl>();
		civilian.animatedEnemy = Make("Body", rig);
		civilian.ragdoll = Make("Ragdoll", rig);
		civilian.ragdoll.SetActive(false);
		civilian.blast = Make("Blast", hero);
		civilian.blast.SetActive(false);
		JoystickInput walking = hero.AddComponent<JoystickInput>();
		walking.movementSpeed = 120;
		walking.anim = hero.AddComponent<Animator>();
		walking.PlyerDirectionHandle = rig;

		GameObject top = Make("topCenter", hero, "PlayerScript", 0, 1);
		PlayerControlScript aim = top.AddComponent<PlayerControlScript>();
		aim.redLight = Make("RedLight", top);
		aim.redLight.SetActive(false);
		top.AddComponent<PlayerArmAnim>();
		top.AddComponent<JoystickAimInputController>();
		walking.animArm = top.AddComponent<Animator>();

		GameObject gun = Make("Pistol", top);
		Pistol pistol = gun.AddComponent<Pistol>();
		pistol.maxBullets = 5;
		Make("1smoke", gun, x: 1);
		Make("FirePosition", Make("hands", gun), x: 0.8f);
		GameObject smoke = Make("Smoke", gun, x: 1);
		Set(pistol, "SmokeAnimator", smoke.AddComponent<tk2dSpriteAnimator>());
		smoke.SetActive(false);

		GameObject bulletPrefab = Make("Bullet", tag: "Bullet");
		pistol.BulletPrefab = bulletPrefab.AddComponent<Bullet>();
		bulletPrefab.AddComponent<Rigidbody2D>().mass = 1000;
		bulletPrefab.AddComponent<CircleCollider2D>();
		bulletPrefab.SetActive(false);

		// The two on-screen sticks.
		CNAbstractController moveStick = null, aimStick = null;
		foreach (string name in new[] { "CNJoystickMovement", "CNJoystickMovementAim" })
		{
			GameObject stick = Make(name);
			Make("Base", stick);
			Make("Stick", stick);
			CNAbstractController controller = stick.AddComponent<CNAbstractController>();
			if (name == "CNJoystickMovement")
			{
				moveStick = controller;
			}
			else
			{
				aimStick = controller;
			}
		}

		Console.WriteLine("Level ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL + ": two enemies ahead, pistol with " + pistol.maxBullets + " bullets");
		const float dt = 1 / 60f;
		float nextShot = 1.5f, nextReport = 1;
		while (Time.time < 30)
		{
			// Walk right for a second, then stop, aim right and fire once a second.
			moveStick.MoveFinger(Time.time < 1 ? 1 : 0, 0);
			if (Time.time >= 1.2f)
			{
				aimStick.MoveFinger(1, 0);
			}
			if (Time.time >= nextShot && civilian.isAlive)
			{
				pistol.FireBullet();
				nextShot += 1;
			}
			EngineHost.Step(dt);

			// A bullet that reaches an enemy hits it and is stopped by its collider, as the physics
			// engine would do.
			foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("Bullet"))
			{
				foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
				{
					if (Vector3.Distance(bullet.transform.position, enemy.transform.position) < 0.5f)
					{
						EngineHost.Collide(bullet, enemy);
						bullet.rigidbody2D.velocity = Vector2.zero;
					}
				}
			}

			if (Time.time >= nextReport - dt / 2 || Constant.isLevelCompletedShown)
			{
				nextReport += 1;
				string panel = Constant.isLevelCompletedShown ? "level complete" : Constant.isLevelFailedShown ? "level failed" : "none";
				Console.WriteLine(string.Format("{0,5:0.0}s  hero x {1,5:0.00}  bullets left {2,-2} enemies alive {3}  panel: {4}",
					Time.time, hero.transform.position.x, hud.bulletsText.text ?? "-", Constant.AliveEnemyCount, panel));
			}
			if (Constant.isLevelCompletedShown)
			{
				break;
			}
		}
		Console.WriteLine(Constant.isLevelCompletedShown ? "Level complete." : "Level not complete after 30 s.");
	}
}
