/*
 * Exercises weapons and hazards on small hand-built objects: the pistol, grenade gun, knife gun
 * and sub guns, the tank, the homing missile, grenades, oil barrel blasts, knives, rope, balloon
 * shots, civilians, slide buttons and the security guard. EngineHost's and Assert's static members
 * are imported, so Step, Run, Collide, SetMouse, Labels, Logs and the asserts read as plain calls.
 * Body makes an object with a box collider, and Blast adds an inactive Explosive child that
 * Grenade and the barrel test hand to their weapons. Each case fires or collides, runs time, then
 * checks positions, velocities, counts and active states.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static Xunit.Assert;

public class WeaponsTest : SceneTest
{
	static GameObject Body(string tag = null, GameObject parent = null, float x = 0)
	{
		var o = Make("Body", parent, tag, x);
		o.AddComponent<BoxCollider2D>();
		return o;
	}

	/// <summary>
	/// The blast starts at radius 0 and stays inactive until its owner explodes; rediousOfImpact 5
	/// is the radius it grows to in BarrelBlastGrowsAndKills.
	/// </summary>
	static Explosive Blast(GameObject holder)
	{
		var o = Make("Blast", holder);
		o.AddComponent<CircleCollider2D>().radius = 0;
		var e = o.AddComponent<Explosive>();
		e.rediousOfImpact = 5;
		e.explodeTime = 1;
		o.SetActive(false);
		return e;
	}

	/// <summary>
	/// As traced in GrenadesStickOrRagdoll, a grenade stuck to something explodes within 0.6 s, and
	/// a thrown one explodes about 3 s after the throw.
	/// </summary>
	static Gernade Grenade()
	{
		var o = Body();
		o.AddComponent<SpriteRenderer>();
		var g = o.AddComponent<Gernade>();
		g.delayBeforeExplode = 0.5f;
		g.DefaultTimeToexplode = 3;
		g.explosive = Blast(o);
		return g;
	}

	static FireGangsterScript Gangster()
	{
		// MakeLevel gives the guard a level and a HUD, and the hero is its target.
		MakeLevel();
		var o = Make("SecurityGuard");
		o.AddComponent<Enemy>();
		var g = o.AddComponent<FireGangsterScript>();
		g.anim = o.AddComponent<Animator>();
		g.timeLeftText = Make("Count", o).AddComponent<TextMesh>();
		g.pausePanel = Make("Pause");
		g.pausePanel.AddComponent<PauseScript>();
		g.TargetEnemy = MakeCivilian("Hero").gameObject;
		return g;
	}

	[Fact]
	public void PistolShotIsAimedCountedAndPooled()
	{
		var hud = MakeHud();
		var gun = Make("Pistol");
		var p = gun.AddComponent<Pistol>();
		p.maxBullets = 2;
		p.BulletPrefab = MakeBulletPrefab().GetComponent<Bullet>();
		Make("1smoke", gun, x: 3, y: 4);
		Make("FirePosition", Make("hands", gun), x: 0.5f);
		var smoke = Make("Smoke", gun);
		Set(p, "SmokeAnimator", smoke.AddComponent<tk2dSpriteAnimator>());
		smoke.SetActive(false);
		Step();
		p.FireBullet();
		var b = GameObject.FindGameObjectWithTag("Bullet");
		// Firing shows the smoke, and it is hidden again by 0.6 s.
		True(smoke.activeSelf);
		Run(0.6f);
		False(smoke.activeSelf);
		// Deactivating the bullet returns it to the pool, so the next shot reuses this same
		// object.
		b.SetActive(false);
		p.FireBullet();
		p.FireBullet();
		Equal(new Vector3(0.5f, 0), b.transform.position);
		// The velocity (12, 16) points along 1smoke's position (3, 4) and has length 20.
		Equal(new Vector3(12, 16), (Vector3)b.rigidbody2D.velocity);
		// Three presses with two rounds leave totalBullets at 2 and the HUD at 0.
		Equal(2, Constant.totalBullets);
		Equal("0", hud.bulletsText.text);
		True(Constant.enableBulletAnimation);
	}

	[Fact]
	public void GrenadeGunFansAndKnifeGunThrows()
	{
		var hud = MakeHud();
		var gun = Make("Gun");
		var g = gun.AddComponent<GrenadeGun>();
		g.maxBullets = 1;
		g.bulletSpeed = 1000;
		g.BulletPrefab = MakeBulletPrefab().GetComponent<Bullet>();
		Make("FirePositionShotGun", Make("hands", gun, x: 1), x: 1);
		Make("FirePosition", gun, x: 0.5f);
		var sound = gun.AddComponent<AudioSource>();
		var k = gun.AddComponent<KnifeGun>();
		k.mHud = hud;
		k.maxShots = 1;
		k.knifeSpeed = 5000;
		k.knifePrefab = MakeBulletPrefab().AddComponent<Knife>();
		Step();
		g.FireBullet();
		g.FireBullet();
		// The second grenade-gun press, with no rounds left, adds a FadeInAndOutAnimation to the
		// bullet icon.
		NotNull(hud.bulletsDisplay.GetComponent<FadeInAndOutAnimation>());
		k.FireBullet();
		k.FireBullet();
		var s = GameObject.FindGameObjectsWithTag("Bullet");
		// Three grenade-gun bullets plus one knife; the inactive prefabs are not found by tag.
		Equal(4, s.Length);
		// Speeds of 1000 and 5000 show up as x velocities of 1 and 5, and two of the fanned
		// bullets add ±0.4 in y.
		Equal(new Vector3(1, 0.4f), (Vector3)s[1].rigidbody2D.velocity);
		Equal(new Vector3(1, -0.4f), (Vector3)s[2].rigidbody2D.velocity);
		Equal(1, Constant.totalBullets);
		// maxShots 1 lets only one knife leave, from FirePosition.
		Equal(new Vector3(0.5f, 0), s[3].transform.position);
		Equal(new Vector3(5, 0), (Vector3)s[3].rigidbody2D.velocity);
		True(sound.isPlaying);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void OnlyActiveSubGunsFire(bool active)
	{
		var sub = Make("Sub");
		sub.AddComponent<SubFireScript>().BulletPrefab = MakeBulletPrefab().GetComponent<Bullet>();
		Make("FirePosition", sub, x: 1);
		sub.SetActive(active);
		var gun = Make("Gun");
		gun.AddComponent<Pistol>().fireSubGun(sub);
		gun.AddComponent<GrenadeGun>().fireSubGun(sub);
		gun.AddComponent<KnifeGun>().fireSubGun(sub);
		// An active sub gun yields five bullets across the three guns, and an inactive one yields
		// none.
		Equal(active ? 5 : 0, GameObject.FindGameObjectsWithTag("Bullet").Length);
	}

	[Fact]
	public void TankFiresOncePerPress()
	{
		Make("Fire", tag: "FireButton").AddComponent<Collider>();
		var tank = Make("Tank");
		var t = tank.AddComponent<HeroTankScript>();
		t.cam = Make("Camera", tag: "MainCamera").AddComponent<Camera>();
		t.maxBullets = 1;
		var shell = MakeBulletPrefab();
		shell.AddComponent<Rigidbody>();
		t.BulletPrefab = shell.GetComponent<Bullet>();
		Make("Muzzle", tank, x: 1);
		var tap = new Vector3(400, 240);
		// Holding the mouse down for 0.1 s fires once, which uses up the single round.
		SetMouse(true, tap);
		Run(0.1f);
		Contains("Bullets : 0", Labels);
		Empty(Logs);
		SetMouse(false, tap);
		Step();
		// Only a fresh press after a release tries again, and with no rounds left it logs instead.
		SetMouse(true, tap);
		Step();
		Contains("No More Bullets", Logs);
	}

	[Fact]
	public void MissileTurnsThenChases()
	{
		var enemy = Make("Enemy", tag: "enemy", x: 10, y: 10);
		var m = Make("Missile");
		var h = m.AddComponent<HunterMissileMovementScript>();
		var signal = Make("Signal", m);
		Set(h, "SignalAnimator", signal.AddComponent<tk2dSpriteAnimator>());
		Set(h, "startDelay", 0.5f);
		Run(0.4f);
		// At 0.4 s into a 0.5 s start delay, the missile has turned 22.5 degrees.
		Equal(22.5f, m.transform.localEulerAngles.z, 2);
		Run(1);
		False(signal.activeSelf);
		// After the delay it flies the diagonal toward the enemy at (10, 10), with the signal
		// hidden and its scale near 0.57.
		Equal(m.transform.position.x, m.transform.position.y, 3);
		InRange(m.transform.localScale.x, 0.56f, 0.58f);
		enemy.SetActive(false);
		Run(0.1f);
		// With its target gone, the missile turns itself off within 0.1 s.
		False(m.activeSelf);
	}

	[Fact]
	public void GrenadesStickOrRagdoll()
	{
		MakeLevel(3);
		var enemy = GameObject.Find("Enemy1");
		var g = Grenade();
		g.gameObject.SetActive(false);
		var guide = Make("Tutorial", tag: "TutorialHandler");
		guide.AddComponent<TutorialHandler>().level = 5;
		var thrower = Make("Thrower").AddComponent<FireGernade>();
		thrower.gernade = g.gameObject;
		thrower.onGernadePressed();
		// The thrower places the grenade at the only enemy's x of 3.
		Equal(new Vector3(3, 0), g.transform.localPosition);
		Collide(g.gameObject, enemy);
		// The hit removes the enemy and hides the level-5 tutorial.
		False(enemy.activeSelf);
		False(guide.activeSelf);
		var stuck = Grenade();
		var balloon = Body();
		balloon.AddComponent<Ballon>();
		Collide(stuck.gameObject, balloon);
		Run(0.2f);
		// A grenade hitting a balloon sticks to it within 0.2 s, explodes by 0.6 s and is then
		// unparented.
		Same(balloon.transform, stuck.transform.parent);
		Run(0.4f);
		True(stuck.explosive.gameObject.activeSelf);
		Null(stuck.transform.parent);
		Run(2.3f);
		// The thrown grenade fires its blast between 2.9 and 3.1 s after the throw, in line with
		// DefaultTimeToexplode 3.
		False(g.explosive.gameObject.activeSelf);
		Run(0.2f);
		True(g.explosive.gameObject.activeSelf);
	}

	[Fact]
	public void BarrelBlastGrowsAndKills()
	{
		MakeLevel(5);
		var enemy = GameObject.Find("Enemy1");
		var barrel = Body();
		var o = barrel.AddComponent<OilBarrel>();
		o.delayBeforeExplode = 0.5f;
		var e = o.explosive = Blast(barrel);
		var bullet = Body("Bullet");
		Collide(bullet, barrel);
		Collide(bullet, barrel);
		Run(0.6f);
		// Two bullet hits, and after 0.6 s the blast has grown to radius 1.
		Equal(1, e.GetComponent<CircleCollider2D>().radius);
		Collide(e.gameObject, enemy);
		// An enemy touched by the blast goes inactive.
		False(enemy.activeSelf);
		Run(0.8f);
		// At 1.4 s the radius has reached rediousOfImpact 5, and by 2.8 s the explosive is
		// destroyed, which Unity's == null reports.
		Equal(5, e.GetComponent<CircleCollider2D>().radius);
		Run(1.4f);
		True(e == null);
	}

	[Theory]
	[InlineData("Head", false, true)]
	[InlineData("enemy", false, true)]
	[InlineData("enemy", true, false)]
	public void KnifeSticksOrPasses(string tag, bool enemy, bool sticks)
	{
		var knife = Body(x: 0.3f);
		knife.AddComponent<Knife>();
		var hit = Body(tag);
		if (enemy)
		{
			hit.AddComponent<Enemy>();
		}
		Collide(knife, hit);
		Step();
		// A knife sticks to a Head, or to an enemy-tagged body without an Enemy, but passes
		// through a body that has an Enemy; only a Head pulls it to the hit's origin.
		Equal(sticks, knife.transform.parent == hit.transform);
		Equal(tag == "Head", knife.transform.localPosition == Vector3.zero);
	}

	[Fact]
	public void BulletCutsTheRope()
	{
		var rope = Make("Rope");
		var node = Body("Rope", rope);
		node.AddComponent<RopeNode>();
		var link = Body("Rope", rope);
		Collide(Body("Bullet"), node);
		// The bullet removes the node it hit and disables the collider of its sibling rope link.
		False(node.activeSelf);
		False(link.collider2D.enabled);
	}

	[Fact]
	public void BalloonShotCarriesOff()
	{
		MakeLevel();
		var c = MakeCivilian("Civilian");
		var crate = Body();
		crate.AddComponent<PhysicsBody>().enableBaloonShot = true;
		var shot = Body("BaloonShot");
		shot.AddComponent<Rigidbody2D>();
		shot.AddComponent<BubbleShotBullet>();
		Step();
		Collide(shot, crate);
		Collide(shot, c.gameObject);
		Run(2.1f);
		// After 2.1 s both lifted bodies hang from the shot and have shrunk, the crate to (1/7,
		// 1/14) and the civilian to 0.03, with the civilian's ragdoll shown.
		Equal(new Vector3(1 / 7f, 1 / 14f), crate.transform.localScale);
		Equal(new Vector3(0.03f, 0.03f), c.transform.localScale);
		Same(shot.transform, crate.transform.parent);
		Same(shot.transform, c.transform.parent);
		True(c.ragdoll.activeSelf);
	}

	[Theory]
	[InlineData("Bullet", false, true)]
	[InlineData("Bullet", true, false)]
	[InlineData("TagSecuirtyBullet", true, true)]
	[InlineData("Spikes", false, true)]
	public void CivilianHits(string tag, bool player, bool dies)
	{
		MakeLevel();
		var c = MakeCivilian(player ? "Hero" : "Civilian");
		var shot = Body(tag);
		Step();
		Collide(shot, c.gameObject);
		Equal(dies, !c.isAlive);
		// Plain bullets and spikes kill civilians, the hero dies only to security bullets, and
		// every death here sets the level-failed flag.
		Equal(dies, Constant.isLevelFailedShown);
	}

	[Fact]
	public void SlideButtonMovesSlides()
	{
		var pad = Body();
		var slide = Make("Slide").AddComponent<MoveAbleSlide>();
		slide.position = new Vector3(0, 4);
		pad.AddComponent<SlidesTrigger>().moveAbleSlidesList = new[] { slide };
		Collide(Body("Bullet"), pad);
		Run(0.9f);
		// Within 0.9 s the pad is pushed to (-1, 0) and its collider turned off while the slide
		// has not moved; by 3.1 s the slide stands at its position (0, 4).
		Equal(new Vector3(-1, 0), pad.transform.localPosition);
		False(pad.collider2D.enabled);
		Equal(Vector3.zero, slide.transform.localPosition);
		Run(2.2f);
		Equal(slide.position, slide.transform.localPosition);
	}

	[Fact]
	public void GangsterCountsDownAndStrikes()
	{
		var g = Gangster();
		Run(5.05f);
		// The countdown reads 1 at 5.05 s and strikes by 6.15 s: animator state 1, the guard's
		// Enemy no longer alive and the level failed.
		Equal("1", g.timeLeftText.text);
		Run(1.1f);
		Equal(1, g.anim.GetInteger("state"));
		False(g.GetComponent<Enemy>().isAlive);
		True(Constant.isLevelFailedShown);
		Run(1);
		// A second later, the countdown text is hidden.
		False(g.timeLeftText.gameObject.activeSelf);
	}

	[Fact]
	public void HeroTouchStartsGuardOnce()
	{
		var g = Gangster();
		g.isSecurityGuardBasedOnCollider = true;
		var zone = Body();
		zone.AddComponent<FireHeroScript>();
		Run(2);
		// A collider-based guard does not count down until the hero touches the zone.
		Equal(6, g.timeLeft);
		Collide(g.TargetEnemy, zone);
		Collide(g.TargetEnemy, zone);
		Run(1.1f);
		// Two touches start only one countdown: timeLeft goes down by one, to 5, in 1.1 s.
		Equal(5, g.timeLeft);
		Constant.isLevelCompletedShown = true;
		Run(2);
		// Once the level is complete, the countdown stops.
		Equal(5, g.timeLeft);
	}
}
