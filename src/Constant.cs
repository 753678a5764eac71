using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game-wide values shared by the scripts: the level being played, its state, the hero's state and
/// the settings and store tables.
/// </summary>
public static class Constant {

	public enum UserDirection { LEFT, RIGHT, NONE }

	public enum Scenes { MainMenu }

	public static int CURRENT_EPISODE = 1;
	public static int CURRENT_LEVEL = 1;

	// Level state
	public static int totalEnemies;
	public static int totalEnemyCount;
	public static int AliveEnemyCount;
	// The running kill total carries on from the saved one.
	public static int totalKilledEnemiesCount = PreferenceManager.totalKilledEnemies();
	public static int totalBullets;
	public static int totalScore;
	public static bool isGamePaused;
	public static bool isLevelCompletedShown;
	public static bool isLevelFailedShown;
	public static bool isLiftBasedLevel;
	public static bool isBulletsRefilled;
	public static bool enableBulletAnimation;

	// Hero state
	public static bool isJoystickEnable = true;
	public static bool canUserAim = true;
	public static bool isPlayerMoving;
	public static bool userUsingJoyStick;
	public static UserDirection userDirection = UserDirection.NONE;
	public static bool PlayerOnEscalator;
	public static bool PlayerOnLift;
	public static bool UserOnEscalator;
	public static bool UserOnUpperEscalator;
	public static bool isUsingEscalator;
	public static bool isObjectMovingOnLadder;

	// Settings
	public static bool isMusicEnabled = true;

	// Store: prices in dollars and the amounts they buy, in the order of the store rows.
	public static double[] InAppPriceForCash = { 0.99, 1.99, 2.99, 4.99, 7.99, 9.99 };
	public static int[] InAppItemsForCash = { 250, 500, 1000, 2500, 5000, 10000 };
	public static double[] InAppPriceForGold = { 1, 4, 7, 12, 25, 35 };
	public static int[] InAppItemsForGold = { 10, 50, 100, 200, 500, 750 };

	/// <summary>
	/// Seconds until the fuel tank is full.
	/// </summary>
	public static float timeToNotify {
		get {
			return FuelManager.RemainingSeconds;
		}
	}

	/// <summary>
	/// What a level hands on when it ends.
	/// </summary>
	public static class GameplayData {
		public static int EnemiesKilled;
		public static int BulletsLeft;
		public static int Score;
		public static List<string> EnemiesRemainingName = new List<string>();
	}

	/// <summary>
	/// Sprite ids of the current episode's walls and doors; the level sprite collection holds four
	/// an episode, in this order: concrete, reflective, left door, right door.
	/// </summary>
	public static class ClassSpriteID {
		private const int SPRITES_PER_EPISODE = 4;

		private static int episodeSprite(int index) {
			return (CURRENT_EPISODE - 1) * SPRITES_PER_EPISODE + index;
		}

		public static int getConcreteBlockId() {
			return episodeSprite(0);
		}

		public static int getReflectiveBlockId() {
			return episodeSprite(1);
		}

		public static int getLeftDoorIds() {
			return episodeSprite(2);
		}

		public static int getRightDoorIds() {
			return episodeSprite(3);
		}
	}

	/// <summary>
	/// Waits one frame, for a coroutine to yield on.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour behaviour) {
		return behaviour.StartCoroutine(waitOneFrame());
	}

	private static IEnumerator waitOneFrame() {
		yield return null;
	}
}
