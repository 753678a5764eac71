/*
 * Fires a real Pistol at the one enemy of a MakeLevel level, up to its three rounds. After each
 * shot it steps 60 frames and collides any bullet that comes within 0.5 of the enemy. It then
 * waits out the level-complete delay, so the kill must leave the HUD count at 0 and the complete
 * panel shown.
 */
using UnityEngine;
using Xunit;

public class LevelTest : SceneTest
{
	[Fact]
	public void FiringThePistolAtTheOnlyEnemyUntilItDiesShowsTheLevelCompletePanel()
	{
		GameplayScript level = MakeLevel(5);
		GameObject gun = Make("Pistol", x: 0);
		Pistol pistol = gun.AddComponent<Pistol>();
		pistol.maxBullets = 3;
		pistol.BulletPrefab = MakeBulletPrefab().GetComponent<Bullet>();
		Make("1smoke", gun, x: 1);
		Make("FirePosition", Make("hands", gun), x: 0.8f);
		GameObject smoke = Make("Smoke", gun);
		Set(pistol, "SmokeAnimator", smoke.AddComponent<tk2dSpriteAnimator>());
		GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
		EngineHost.Step();

		// Firing stops early once the enemy has been deactivated.
		for (int shot = 0; shot < 3 && enemy.activeSelf; shot++)
		{
			pistol.FireBullet();
			for (int frame = 0; frame < 60; frame++)
			{
				EngineHost.Step();
				foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("Bullet"))
				{
					if (Vector3.Distance(bullet.transform.position, enemy.transform.position) < 0.5f)
					{
						EngineHost.Collide(bullet, enemy);
					}
				}
			}
		}
		EngineHost.Run(0.5f);

		Assert.False(enemy.GetComponent<Enemy>().isAlive);
		Assert.Equal("0", level.hud.zombieCountText.text);
		Assert.True(level.hud.levelCompletePanel.activeSelf);
		Assert.True(Constant.isLevelCompletedShown);
	}
}
