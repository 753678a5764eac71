/*
 * Checks how GameplayScript runs a level made by MakeLevel. It covers enemy counts on the HUD,
 * kills that count once, the saved kill total, the achievement IDs that land in
 * EngineHost.Achievements, and the delayed level-complete and level-fail panels. Tank kills fill
 * Constant.GameplayData, and further cases cover enemy deactivation, episode sprites, pause and
 * retry. Enemies are found by their names Enemy1, Enemy2 and so on, and GameObject.Find does not
 * return an inactive one.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelFlowTest : SceneTest
{
	static GameObject Foe(int n)
	{
		return GameObject.Find("Enemy" + n);
	}

	static GameObject Shot(string tag)
	{
		return Make("Shot", tag: tag).AddComponent<CircleCollider2D>().gameObject;
	}

	static string[] Ids()
	{
		// Keys come in the order the engine host recorded them.
		return EngineHost.Achievements.Select(a => a.Key).ToArray();
	}

	[Fact]
	public void StartCountsAllChildrenAndShowsLivingEnemies()
	{
		GameplayScript level = MakeLevel(1, 2, 3);
		// Enemy3 goes inactive before the level's first frame: totalEnemies still counts all 3
		// children, while the HUD shows the 2 active ones.
		Foe(3).SetActive(false);
		EngineHost.Step();
		Assert.Equal(3, Constant.totalEnemies);
		Assert.Equal("2", level.hud.zombieCountText.text);
	}

	[Theory]
	[InlineData("Bullet")]
	[InlineData("ActivateRagDoll")]
	[InlineData("explode")]
	public void KillCountsOnceSavesTotalAndReports(string how)
	{
		GameplayScript level = MakeLevel(1, 2);
		EngineHost.Step();
		Enemy enemy = Foe(1).GetComponent<Enemy>();
		// The second hit on an enemy that is already dead must change neither the count nor the
		// saved total.
		for (int hit = 0; hit < 2; hit++)
		{
			if (how == "Bullet")
			{
				EngineHost.Collide(Shot(how), enemy.gameObject);
			}
			else
			{
				// ActivateRagDoll and explode take no arguments.
				typeof(Enemy).GetMethod(how).Invoke(enemy, null);
			}
		}
		Assert.Equal("1", level.hud.zombieCountText.text);
		Assert.Equal(1, PreferenceManager.totalKilledEnemies());
		Assert.Equal(new[] { "ACHIEVEMENT_ID_1" }, Ids());
	}

	[Theory]
	[InlineData(4, "2")]
	[InlineData(99, "6")]
	[InlineData(259, "67")]
	[InlineData(499, "678")]
	public void KillThresholdsReportTheirAchievements(int before, string ids)
	{
		MakeLevel(1, 2);
		EngineHost.Step();
		// With 4 earlier kills, this kill reports ID 2; with 99 it reports 6; with 259 it reports
		// 6 then 7; with 499 it reports 6, 7 and 8.
		Constant.totalKilledEnemiesCount = before;
		Foe(1).GetComponent<Enemy>().explode();
		// Each digit in ids becomes one expected achievement ID, in order.
		Assert.Equal(ids.Select(c => "ACHIEVEMENT_ID_" + c), Ids());
	}

	[Fact]
	public void LastKillShowsCompleteLaterThenHeroStops()
	{
		GameplayScript level = MakeLevel(5);
		GameObject hero = MakeCivilian("Hero").gameObject;
		hero.AddComponent<AudioSource>();
		hero.AddComponent<Puppet2D_GlobalControl>();
		JoystickInput walk = hero.AddComponent<JoystickInput>();
		walk.anim = walk.animArm = hero.AddComponent<Animator>();
		walk.PlyerDirectionHandle = hero;
		GameObject.Find("topCenter").AddComponent<PlayerControlScript>();
		// Only the movement stick is needed here, held to the right for the whole test.
		Make("CNJoystickMovement").AddComponent<CNAbstractController>().MoveFinger(1, 0);
		EngineHost.Run(0.1f);
		Foe(1).GetComponent<Enemy>().explode();
		// The complete panel appears between 0.38 and 0.43 s after the last kill, and the hero's
		// walking state 1 drops to 0 at the same time.
		EngineHost.Run(0.38f);
		Assert.False(level.hud.levelCompletePanel.activeSelf);
		Assert.Equal(1, walk.anim.GetInteger("state"));
		EngineHost.Run(0.05f);
		Assert.True(Constant.isLevelCompletedShown);
		Assert.Equal(0, walk.anim.GetInteger("state"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CompleteShowsOnceAndNotAfterFail(bool fail)
	{
		GameplayScript level = MakeLevel(5);
		Civilian hero = MakeCivilian("Hero");
		EngineHost.Step();
		Foe(1).GetComponent<Enemy>().explode();
		// A wait of 0.5 s lets the panel show; 0.2 s ends before it does, so the hero dies while
		// the panel is still pending.
		EngineHost.Run(fail ? 0.2f : 0.5f);
		// The panel is hidden by hand so that any second showing would be seen.
		level.hud.levelCompletePanel.SetActive(false);
		if (fail)
		{
			hero.die();
		}
		level.OnEnemyKilled();
		EngineHost.Run(0.5f);
		Assert.False(level.hud.levelCompletePanel.activeSelf);
	}

	[Theory]
	[InlineData("Hero", "TagSecuirtyBullet", true)]
	[InlineData("Hero", "Bullet", false)]
	[InlineData("Civilian", "Bullet", true)]
	public void DeathShowsRagdollBlastAndFailOnce(string who, string shot, bool dies)
	{
		GameplayScript level = MakeLevel(5);
		Civilian person = MakeCivilian(who);
		EngineHost.Step();
		EngineHost.Collide(Shot(shot), person.gameObject);
		// The hero survives plain bullets but not security bullets, and a civilian dies to a plain
		// bullet; death swaps the animated body for the ragdoll and blast.
		Assert.Equal(dies, person.ragdoll.activeSelf && person.blast.activeSelf && !person.animatedEnemy.activeSelf);
		Assert.Equal(dies, level.hud.levelFailPanel.activeSelf && level.hasLevelFaild);
		level.hud.levelFailPanel.SetActive(false);
		// A second death must not bring back the hidden fail panel; for the survivor, this first
		// death shows it.
		person.die();
		Assert.Equal(!dies, level.hud.levelFailPanel.activeSelf);
	}

	[Fact]
	public void TanksFillGameplayDataAndCompleteTheLevel()
	{
		GameplayScript level = MakeLevel(1, 2, 3);
		EngineHost.Step();
		Constant.totalBullets = 7;
		Constant.totalScore = 50;
		// Enemy1 is deactivated when its tank is reported, so the remaining names list only the
		// active Enemy2 and Enemy3.
		Foe(1).SetActive(false);
		level.onTankDestroyed("Enemy1");
		Assert.Equal(new[] { 1, 7, 50 }, new[] { Constant.GameplayData.EnemiesKilled, Constant.GameplayData.BulletsLeft, Constant.GameplayData.Score });
		Assert.Equal(new[] { "Enemy2", "Enemy3" }, Constant.GameplayData.EnemiesRemainingName);
		level.onTankDestroyed("Enemy2");
		level.onTankDestroyed("Enemy3");
		// Complete shows between 2.3 and 2.5 s after the last tank.
		EngineHost.Run(2.3f);
		Assert.False(Constant.isLevelCompletedShown);
		EngineHost.Run(0.2f);
		Assert.True(Constant.isLevelCompletedShown);
	}

	[Fact]
	public void DeactivateEnemiesKeepsListedNames()
	{
		GameplayScript level = MakeLevel(1, 2);
		Constant.GameplayData.EnemiesRemainingName.Add("Enemy2");
		level.deactivateEnemies();
		// Enemy1 is no longer active, Enemy2 stays because its name is listed, and the list is
		// emptied.
		Assert.Null(Foe(1));
		Assert.True(Foe(2).activeSelf);
		Assert.Empty(Constant.GameplayData.EnemiesRemainingName);
	}

	[Fact]
	public void ChangeGraphicsSetsEpisodeSprites()
	{
		GameplayScript level = MakeLevel();
		Constant.CURRENT_EPISODE = 2;
		// A ConcreteWall without a tk2dSprite must not stop the pass over the walls.
		Make("Bare", tag: "ConcreteWall");
		string[] names = { "Wall", "Mirror", "StreetLight", "Door_left", "Door_right" };
		string[] tags = { "ConcreteWall", "ReflectingWall", "ReflectingWall", "ButtonWallDoor", "ButtonWallDoor" };
		tk2dSprite[] sprites = names.Select((n, i) => Make(n, tag: tags[i]).AddComponent<tk2dSprite>()).ToArray();
		level.changeGraphics();
		// For episode 2, StreetLight shares the ReflectingWall tag with Mirror yet keeps sprite 0.
		Assert.Equal(new[] { 4, 5, 0, 6, 7 }, sprites.Select(s => s.spriteId));
	}

	[Fact]
	public void RetryPauseAndMissileCount()
	{
		GameplayScript level = MakeLevel();
		TextMesh missiles = Make("Missiles").AddComponent<TextMesh>();
		// The editor wires the count only into a public or serialized field.
		Assert.True(typeof(GameplayScript).GetField("hummingMissileCount", BindingFlags.Instance | BindingFlags.NonPublic).IsDefined(typeof(SerializeField), false));
		Set(level, "hummingMissileCount", missiles);
		// The count is read from the "hunterWeaponCount" pref and shown as "x 3".
		PlayerPrefs.SetInt("hunterWeaponCount", 3);
		level.setHummingMissileCount();
		Assert.Equal("x 3", missiles.text);
		EngineHost.Step();
		Constant.isGamePaused = true;
		// Pausing sets timeScale to 0 on the next frame, and unpausing restores 1 on the frame
		// after.
		EngineHost.Step();
		Assert.Equal(0, Time.timeScale);
		Constant.isGamePaused = false;
		EngineHost.Step();
		Assert.Equal(1, Time.timeScale);
		Constant.CURRENT_LEVEL = 4;
		// After one frame, retry loads the level named from the episode and CURRENT_LEVEL 4.
		level.onRetryPressed();
		EngineHost.Step();
		Assert.Equal("ep1lvl4", Application.loadedLevelName);
	}
}
