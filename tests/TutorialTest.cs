/*
 * Builds TutorialHandler objects with chains of TutorialStep children through Tut. It checks how
 * steps advance, what each level's tutorial locks or unlocks on Constant, the HUD and the hero,
 * and which game events move the steps on. Progress is read through getCurrentStep, and a finished
 * tutorial through PreferenceManager's played flag.
 */
using UnityEngine;
using Xunit;

public class TutorialTest : SceneTest
{
	// A handler, or its "lvl1Tutorial" group, with steps 1..n, step1 shown.
	static TutorialHandler Tut(int level, int steps, GameObject parent = null)
	{
		// CURRENT_LEVEL and the handler's own level are always kept equal.
		Constant.CURRENT_LEVEL = level;
		// Passing a parent makes a nested group named "lvl1Tutorial"; both forms carry the
		// TutorialHandler tag.
		var o = Make(parent ? "lvl1Tutorial" : "TutorialHandler", parent, "TutorialHandler");
		var h = o.AddComponent<TutorialHandler>();
		h.level = level;
		h.tutorialPanel = Make("Panel");
		h.tutorialPanel.SetActive(false);
		GameObject next = null;
		// Steps are built from the last one down, so each step's nextStep is the step made just
		// before it, and the last step's nextStep is null.
		for (int i = steps; i > 0; i--)
		{
			var s = Make("step" + i, o);
			s.AddComponent<TutorialStep>().nextStep = next;
			s.SetActive(i == 1);
			next = s;
		}
		return h;
	}

	static GameObject S(TutorialHandler h, int n)
	{
		return h.transform.FindChild("step" + n).gameObject;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HandlerPanelStepsAndReset(bool played)
	{
		if (played)
		{
			PreferenceManager.setTutorialPlayed(3);
		}
		var h = Tut(3, 3);
		// step4 has no TutorialStep and is not linked from step3.
		Make("step4", h.gameObject);
		EngineHost.Step();
		h.moveNext(2);
		h.moveNext(4);
		h.moveNext(1);
		// After moveNext with 2, 4 and then 1, step4 is shown, step3 is hidden and the handler
		// reports step 2.
		Assert.True(S(h, 4).activeSelf);
		Assert.Equal(2, h.getCurrentStep());
		Assert.False(S(h, 3).activeSelf);
		h.reset();
		// Reset shows the panel only when this level's tutorial has not been played, and returns
		// to step1.
		Assert.Equal(!played, h.tutorialPanel.activeSelf);
		Assert.True(S(h, 1).activeSelf);
		Assert.False(S(h, 2).activeSelf);
	}

	[Fact]
	public void Level1LocksFireAndAim()
	{
		var h = Tut(1, 4);
		MakeHud();
		var fire = Make("btnFire");
		var c = fire.AddComponent<Collider>();
		var s = S(h, 2).GetComponent<TutorialStep>();
		var cam = s.CNControlCamera = Make("Cam");
		s.anim = cam.AddComponent<Animator>();
		HeroControlTest.MakeHero();
		// Before any step, the fire button collider is off and pushed to z 200, and aiming is
		// locked.
		Assert.False(c.enabled);
		Assert.Equal(200, fire.transform.localPosition.z);
		Assert.False(Constant.canUserAim);
		h.moveNext(1);
		h.moveNext(2);
		// Steps 1 and 2 free aiming but turn off the joystick and the control camera.
		Assert.True(Constant.canUserAim);
		Assert.False(Constant.isJoystickEnable);
		Assert.False(cam.activeSelf);
		h.moveNext(3);
		h.moveNext(4);
		// Steps 3 and 4 bring the fire button back, to z -4.545965.
		Assert.True(c.enabled);
		Assert.Equal(-4.545965f, fire.transform.localPosition.z);
		HeroControlTest.Push(1, 1, "Aim");
		Assert.Equal(45, GameObject.Find("topCenter").transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void Level1VisibleStepShowsNext()
	{
		var h = Tut(1, 2);
		EngineHost.Send(S(h, 1), "OnBecameVisible");
		// On level 1, step1 coming into view hides the handler and shows step2.
		Assert.False(h.gameObject.activeSelf);
		Assert.True(S(h, 2).activeSelf);
	}

	[Fact]
	public void Level2JoystickAndButtons()
	{
		var buttons = MakeHud().buttonsCollider;
		buttons.enabled = false;
		Constant.isJoystickEnable = false;
		// An empty level-2 handler holds the stepped group as a child.
		var g = Tut(2, 3, Tut(2, 0).gameObject);
		g.moveNext(1);
		EngineHost.Step();
		Assert.True(Constant.isJoystickEnable);
		// On the next frame, step 1 enables the joystick and the HUD buttons; step 2 disables the
		// buttons again.
		Assert.True(buttons.enabled);
		g.moveNext(2);
		EngineHost.Step();
		Assert.False(buttons.enabled);
	}

	[Fact]
	public void Level4StopsControls()
	{
		var h = Tut(4, 2);
		var s = S(h, 1).GetComponent<TutorialStep>();
		s.CNControlCamera = Make("Cam");
		// Level4Tutorial hides the control camera, locks the joystick and moves to step 2.
		s.Level4Tutorial();
		Assert.False(s.CNControlCamera.activeSelf);
		Assert.False(Constant.isJoystickEnable);
		Assert.Equal(2, h.getCurrentStep());
	}

	[Theory]
	[InlineData(1)]
	[InlineData(5)]
	public void EscalatorAdvancesLevel2(int step)
	{
		var h = Tut(2, 5);
		S(h, step).SetActive(true);
		Make("Hero", tag: "Hero");
		var e = Make("Escalator");
		e.AddComponent<EscalatorHandler>();
		// Riding up clears step1 and riding down clears step5.
		EngineHost.Send(e, step == 1 ? "MoveUpOnEscalatore" : "MoveDownOnEscalators");
		Assert.False(S(h, step).activeSelf);
	}

	[Theory]
	[InlineData(3, 0)]
	[InlineData(4, 4)]
	public void SlidesAdvanceOnce(int level, int tutorialStep)
	{
		var h = Tut(level, 3);
		var b = Make("Button");
		var c = b.AddComponent<BoxCollider2D>();
		var t = b.AddComponent<SlidesTrigger>();
		t.tutorialStep = tutorialStep;
		t.moveAbleSlidesList = new[] { Make("Slide").AddComponent<MoveAbleSlide>() };
		var shot = Make("Shot", tag: "Bullet");
		shot.AddComponent<BoxCollider2D>();
		for (int press = 0; press < 2; press++)
		{
			// The trigger turns its collider off when hit, so each press turns it back on.
			c.enabled = true;
			EngineHost.Collide(shot, b);
			EngineHost.Run(1.1f);
			// Only the first press advances, to step 2; after reset, the second press leaves the
			// handler at step 1.
			Assert.Equal(2 - press, h.getCurrentStep());
			h.reset();
		}
		Assert.True(PreferenceManager.getHasTutorialPlayed(level));
	}

	[Fact]
	public void GrenadeHidesLevel5Handler()
	{
		var h = Tut(5, 2);
		MakeLevel(5);
		var g = Make("Grenade");
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<Gernade>();
		// A grenade hitting an enemy hides the level-5 handler and marks that tutorial played.
		EngineHost.Collide(g, GameObject.FindGameObjectWithTag("enemy"));
		Assert.False(h.gameObject.activeSelf);
		Assert.True(PreferenceManager.getHasTutorialPlayed(5));
	}

	[Fact]
	public void LastKillAdvancesStep4()
	{
		var h = Tut(4, 5);
		S(h, 1).SetActive(false);
		S(h, 4).SetActive(true);
		MakeLevel(5, 6);
		EngineHost.Step();
		foreach (var e in GameObject.FindGameObjectsWithTag("enemy"))
		{
			// Each kill but the last leaves step 4; the last kill moves to step 5.
			Assert.Equal(4, h.getCurrentStep());
			e.GetComponent<Enemy>().explode();
		}
		Assert.Equal(5, h.getCurrentStep());
	}

	[Fact]
	public void BalloonAdvancesLevel6()
	{
		var h = Tut(6, 2);
		MakeLevel();
		var civ = MakeCivilian("Civilian").gameObject;
		var shot = Make("Balloon", tag: "BaloonShot");
		shot.AddComponent<BubbleShotBullet>();
		shot.AddComponent<Rigidbody2D>();
		shot.AddComponent<BoxCollider2D>();
		EngineHost.Step();
		// A balloon shot hitting a civilian advances level 6 to step 2 and marks that tutorial
		// played.
		EngineHost.Collide(shot, civ);
		Assert.Equal(2, h.getCurrentStep());
		Assert.True(PreferenceManager.getHasTutorialPlayed(6));
	}
}
