/*
 * Runs menu and scenery behaviours through EngineHost.Run and Step and checks their timing and
 * motion: the splash's scene load, button pulses, tweens, fish movement, fades, random zombie
 * clips and piano sound timing. Each case sets the behaviour's fields, directly or through Set for
 * private ones. It then samples values just before and just after each expected change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTest : SceneTest
{
	[Fact]
	public void SplashLoadsMainMenuAfterTwoSeconds()
	{
		Make("Splash").AddComponent<SplashScript>();
		// Nothing loads before 2 s; by 2.05 s the main menu has loaded.
		EngineHost.Run(1.95f);
		Assert.Null(Application.loadedLevelName);
		EngineHost.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(false, 0.5f, 0.7f)]
	[InlineData(true, 1, 1.3f)]
	public void ButtonPulsesScale(bool fire, float leg, float scale)
	{
		var o = Make("Button");
		// firebutton swells to 1.3 in 1 s and TweenObj shrinks to 0.7 in 0.5 s; each returns to 1
		// over the same span.
		_ = fire ? o.AddComponent<firebutton>() : (Component)o.AddComponent<TweenObj>();
		EngineHost.Run(leg);
		Assert.Equal(scale, o.transform.localScale.x, 0.02f);
		EngineHost.Run(leg);
		Assert.Equal(1, o.transform.localScale.x, 0.02f);
	}

	[Theory]
	[InlineData(false, false, 1)]
	[InlineData(false, true, 0.8f)]
	[InlineData(true, false, 0.2f)]
	public void TweenMovesOnceOrLoops(bool handler, bool loop, float x)
	{
		var o = Make("Sign");
		MonoBehaviour t = handler ? o.AddComponent<TweenObjectHandler>() : o.AddComponent<TweenObj>();
		Set(t, "position", Vector3.one);
		Set(t, "isloop", loop);
		Set(t, "time", 1f);
		(t as TweenObj)?.Tween();
		EngineHost.Run(1.2f);
		// At 1.2 s into a 1 s tween toward x = 1, TweenObj without a loop rests at 1 and with a
		// loop is on its way back at 0.8; the handler shows 0.2.
		Assert.Equal(x, o.transform.position.x, 0.03f);
	}

	[Fact]
	public void FishDriftsToRightOfTarget()
	{
		var f = Make("Fish").AddComponent<Fish>();
		f.target = Make("Rock", x: 3, y: 2);
		EngineHost.Run(4);
		// The fish ends one unit right of the rock at x = 3, passing x = 2 at 4 s, and stays near
		// the rock's height.
		Assert.Equal(2, f.transform.position.x, 0.05f);
		EngineHost.Run(4);
		Assert.Equal(4, f.transform.position.x, 0.01f);
		Assert.InRange(f.transform.position.y, 1, 3);
	}

	[Fact]
	public void FishBobsAroundStart()
	{
		var t = Make("Fish").AddComponent<FishMovement>().transform;
		float low = 0, high = 0;
		for (int i = 0; i < 1200; i++)
		{
			EngineHost.Step();
			low = Math.Min(low, t.position.y);
			high = Math.Max(high, t.position.y);
		}
		// Over 1200 frames the fish bobs about its start, reaching between 0.5 and 0.8 each way.
		Assert.InRange(low, -0.8f, -0.5f);
		Assert.InRange(high, 0.5f, 0.8f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FadeTurnsAtZeroAndOne(bool tk)
	{
		var o = Make("Hint");
		var s = o.AddComponent<tk2dSprite>();
		var r = o.AddComponent<SpriteRenderer>();
		_ = tk ? (Component)o.AddComponent<FadeInAndOutAnimation>() : o.AddComponent<FadeInAndOutAnimation_Tk2dSprite>();
		Func<float> fade = () => tk ? s.color.a : r.color.a;
		EngineHost.Run(1.25f);
		// Alpha changes by about 1 per second and turns at 0 and 1: by 1.25 s it has gone from 1
		// down to 0 and back up to 0.25; by 2.5 s it has reached 1 at 2 s and come back down to
		// 0.5.
		Assert.Equal(0.25f, fade(), 0.05f);
		EngineHost.Run(1.25f);
		Assert.Equal(0.5f, fade(), 0.05f);
		// setOrignal puts alpha back to 1 within one frame.
		EngineHost.Send(o, "setOrignal");
		EngineHost.Step();
		Assert.Equal(1, fade(), 0.02f);
	}

	[Fact]
	public void ZombiePlaysRandomClipUntilDead()
	{
		var z = Make("Zombie");
		var c = z.AddComponent<ZombieAnimController>();
		var a = c.spriteAnims = z.AddComponent<tk2dSpriteAnimator>();
		c.enemyObj = z.AddComponent<Enemy>();
		c.zombieId = 3;
		// Sampled every 2 s after a 0.5 s start, each clip is still playing 1.4 s later and has
		// been replaced by a different one by 2 s; 60 changes reach all four z3Move clips.
		EngineHost.Run(0.5f);
		var names = new SortedSet<string>();
		for (int i = 0; i < 60; i++)
		{
			var clip = a.CurrentClip;
			names.Add(clip.name);
			EngineHost.Run(1.4f);
			Assert.Same(clip, a.CurrentClip);
			EngineHost.Run(0.6f);
			Assert.NotSame(clip, a.CurrentClip);
		}
		Assert.Equal(new[] { "z3Move1", "z3Move2", "z3Move3", "z3Move4" }, names);
		// Once the enemy is dead, the clip stops changing.
		c.enemyObj.isAlive = false;
		var last = a.CurrentClip;
		EngineHost.Run(4);
		Assert.Same(last, a.CurrentClip);
	}

	[Fact]
	public void SoundsPlayOnTime()
	{
		var m = Make("Sounds").AddComponent<GamePlaySoundManager>();
		m.pianoSounds = Enumerable.Range(0, 14).Select(i => Make("Piano").AddComponent<AudioSource>()).ToArray();
		Func<int[]> heard = () => Enumerable.Range(0, 14).Where(i => m.pianoSounds[i].isPlaying).ToArray();
		m.playSound();
		m.playSoundOnHighScore();
		m.playSoundOnFailour();
		// Pianos 0 and 13 play before 0.95 s, 1 joins between 0.95 and 1.05 s, and 12 joins
		// between 1.9 and 2.1 s; the three calls together produce this pattern.
		EngineHost.Run(0.95f);
		Assert.Equal(new[] { 0, 13 }, heard());
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { 0, 1, 13 }, heard());
		EngineHost.Run(0.85f);
		Assert.Equal(new[] { 0, 1, 13 }, heard());
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { 0, 1, 12, 13 }, heard());
	}
}
