/*
 * Builds a hero with movement and aim joysticks, pushes the sticks one frame at a time through
 * Push, and checks the hero's velocity, summed animator states, audio, facing and upper-body
 * angle, and the lock flags on Constant and Civilian. The escalator and ladder cases add trigger
 * or collision calls through EngineHost. They then run time forward to check where the ride ends
 * and that the body's physics settings come back. Each test starts from the scene and statics that
 * the SceneTest constructor resets.
 */
using UnityEngine;
using Xunit;

public class HeroControlTest : SceneTest
{
	[Theory]
	[InlineData(1)]
	[InlineData(-1)]
	public void WalkingAndStopping(float h)
	{
		JoystickInput walk = MakeHero();
		Push(h, 0.3f);
		// A push of 0.3 upward still walks at the full horizontal speed h.
		Assert.Equal(h, walk.rigidbody2D.velocity.x, 3);
		Assert.Equal(2, Anims(walk));
		Assert.True(walk.audio.isPlaying);
		Assert.Equal(h > 0, walk.PlyerDirectionHandle.GetComponent<Puppet2D_GlobalControl>().flip);
		Assert.Equal(h > 0 ? "RIGHT" : "LEFT", Constant.userDirection.ToString());
		// Upper-body angle is 90 - 90h: 0 when walking right (h = 1), 180 when walking left (h =
		// -1).
		Assert.Equal(90 - h * 90, walk.transform.FindChild("topCenter").localEulerAngles.z, 3);
		Push(0, 0);
		Assert.Equal(0, walk.rigidbody2D.velocity.x + Anims(walk));
		Assert.False(walk.audio.isPlaying);
	}

	[Theory]
	[InlineData("isAlive")]
	[InlineData("PlayerOnEscalator")]
	[InlineData("PlayerOnLift")]
	[InlineData("isLevelFailedShown")]
	[InlineData("isJoystickEnable")]
	[InlineData("isLevelCompletedShown")]
	[InlineData("isLiftBasedLevel")]
	public void NoWalkingWhenLocked(string flag)
	{
		JoystickInput walk = MakeHero();
		Push(1, 0);
		// Only the lift-based flag leaves walking free; every other flipped flag locks the stick.
		bool walks = flag == "isLiftBasedLevel";
		Constant.isLevelCompletedShown = walks;
		Civilian hero = walk.GetComponent<Civilian>();
		// The name is looked up on Constant first, then on Civilian; for a static Constant field
		// the hero argument is ignored.
		var f = typeof(Constant).GetField(flag) ?? typeof(Civilian).GetField(flag);
		f.SetValue(hero, !(bool)f.GetValue(hero));
		Push(-1, 0);
		// A lock keeps the velocity of the earlier push to the right and drops the animator states
		// to 0.
		Assert.Equal(walks ? -1 : 1, walk.rigidbody2D.velocity.x, 3);
		Assert.Equal(walks ? 2 : 0, Anims(walk));
	}

	[Theory]
	[InlineData(true, true, 45)]
	[InlineData(false, true, 0)]
	[InlineData(true, false, 0)]
	public void AimingTurnsTheUpperBody(bool canAim, bool alive, float angle)
	{
		Transform top = MakeHero().transform.FindChild("topCenter");
		Constant.canUserAim = canAim;
		top.parent.GetComponent<Civilian>().isAlive = alive;
		// A diagonal aim push (1, 1) gives 45 degrees; the red light follows isAlive, not
		// canUserAim.
		Push(1, 1, "Aim");
		Assert.Equal(angle, top.localEulerAngles.z, 3);
		Assert.Equal(alive, top.GetComponent<PlayerControlScript>().redLight.activeSelf);
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, -1)]
	public void RidingTheEscalator(bool upper, float v)
	{
		GameObject hero = MakeHero().gameObject;
		Rigidbody2D body = hero.rigidbody2D;
		EscGroundHandler ground = MakeEscalator(upper);
		// The slide starts in the opposite state, so the trigger must set it to match
		// isUpperFloor.
		ground.slide.SetActive(!upper);
		EngineHost.Trigger(hero, ground.gameObject);
		Assert.Equal(upper, ground.slide.activeSelf);
		// Up (v = 1) starts the ride from the lower ground and down (v = -1) from the upper one;
		// the hero first walks toward the ride, so x takes the sign of v.
		Push(0, v);
		Push(0, 0);
		float x = hero.transform.position.x;
		Assert.True(x * v > 0 && Constant.PlayerOnEscalator);
		EngineHost.Trigger(hero, GameObject.Find("EscCollider"));
		// Touching EscCollider starts the ride: collider off, kinematic, no gravity.
		Assert.True(!hero.collider2D.enabled && body.isKinematic && body.gravityScale == 0);
		EngineHost.Run(10.1f);
		// As MakeEscalator sets it up, the ride goes 4 across and 3 up, then 5 further: x + 9v and
		// y = 3v after 10.1 s.
		Assert.Equal(x + v * 9, hero.transform.position.x, 2);
		Assert.Equal(v * 3, hero.transform.position.y, 2);
		Assert.True(hero.collider2D.enabled && !body.isKinematic && body.gravityScale == 1);
		EngineHost.TriggerExit(hero, ground.gameObject);
		// Leaving the ground clears all three escalator flags.
		Assert.False(Constant.UserOnEscalator || Constant.UserOnUpperEscalator || Constant.PlayerOnEscalator);
	}

	[Theory]
	[InlineData(false, 0.5f)]
	[InlineData(true, -0.54f)]
	[InlineData(true, 1)]
	[InlineData(false, -1)]
	public void NoRideOffTheRightGroundOrPush(bool upper, float v)
	{
		// Pushes of 0.5 up or 0.54 down are too weak to start a ride, and a full push away from
		// the ride's direction starts nothing either.
		EngineHost.Trigger(MakeHero().gameObject, MakeEscalator(upper).gameObject);
		Push(0, v);
		Assert.False(Constant.PlayerOnEscalator);
	}

	[Fact]
	public void TheLadderRidesThereAndBack()
	{
		Rigidbody2D body = MakeHero().rigidbody2D;
		GameObject platform = Make("Ladder");
		platform.AddComponent<BoxCollider2D>();
		LadderHandler ladder = platform.AddComponent<LadderHandler>();
		ladder.startPos = Make("Bottom").transform;
		ladder.endPos = Make("Top", y: 5).transform;
		// The first pass rides the ladder up to y = 5, the second back down to 0.
		for (int y = 5; y >= 0; y -= 5)
		{
			// Pushes of 0.51 up and 0.56 down are enough here, unlike the escalator cases.
			Push(0, y > 0 ? 0.51f : -0.56f);
			Push(0, 0);
			EngineHost.CollideStay(body.gameObject, platform);
			// While the ladder moves the hero has gravity 0.1 and mass 150; after 5.2 s, gravity 2
			// and mass 10 are back.
			Assert.True(body.gravityScale == 0.1f && body.mass == 150);
			EngineHost.Run(5.2f);
			Assert.Equal(y, platform.transform.position.y, 3);
			Assert.True(body.gravityScale == 2 && body.mass == 10 && !Constant.isObjectMovingOnLadder);
		}
	}

	// Walks 1 a frame.
	internal static JoystickInput MakeHero()
	{
		// The die-sound group with three children, and both sticks with Base and Stick children,
		// exist before the hero so they are there when EngineHost.Step first runs its components.
		GameObject sounds = Make("EnemyDieSound");
		for (int i = 0; i < 3; i++)
		{
			Make("Sound", sounds);
		}
		foreach (string aim in new[] { "", "Aim" })
		{
			GameObject stick = Make("CNJoystickMovement" + aim);
			Make("Base", stick);
			Make("Stick", stick);
			stick.AddComponent<CNAbstractController>();
		}
		GameObject hero = MakeCivilian("Hero").gameObject;
		GameObject top = hero.transform.FindChild("topCenter").gameObject;
		top.tag = "PlayerScript";
		GameObject light = Make("RedLight", top);
		light.SetActive(false);
		top.AddComponent<PlayerControlScript>().redLight = light;
		top.AddComponent<JoystickAimInputController>();
		hero.AddComponent<AudioSource>();
		JoystickInput walk = hero.AddComponent<JoystickInput>();
		walk.movementSpeed = 60;
		walk.anim = hero.AddComponent<Animator>();
		walk.animArm = top.AddComponent<Animator>();
		walk.PlyerDirectionHandle = Make("Handle", hero);
		walk.PlyerDirectionHandle.AddComponent<Puppet2D_GlobalControl>();
		// One step before returning lets the new components run once before any Push.
		EngineHost.Step();
		return walk;
	}

	// Rides 4 right and 3 up in 5 s, then 5 on; and a ground.
	private static EscGroundHandler MakeEscalator(bool upper)
	{
		EscalatorHandler ride = Make("EscCollider", Make("Escaltor", tag: "Escalator")).AddComponent<EscalatorHandler>();
		ride.gameObject.AddComponent<BoxCollider2D>();
		ride.startPos = Make("Start").transform;
		ride.endPos = Make("End", x: 4, y: 3).transform;
		EscGroundHandler ground = Make("Ground").AddComponent<EscGroundHandler>();
		ground.gameObject.AddComponent<BoxCollider2D>();
		ground.isUpperFloor = upper;
		ground.slide = Make("Slide");
		return ground;
	}

	internal static void Push(float h, float v, string aim = "")
	{
		// An empty aim selects the movement stick and "Aim" selects the aim stick; each Push
		// advances exactly one frame.
		GameObject.Find("CNJoystickMovement" + aim).GetComponent<CNAbstractController>().MoveFinger(h, v);
		EngineHost.Step();
	}

	private static int Anims(JoystickInput w)
	{
		// Body state plus arm state: 2 while walking and 0 at rest in these tests.
		return w.anim.GetInteger("state") + w.animArm.GetInteger("states");
	}
}
