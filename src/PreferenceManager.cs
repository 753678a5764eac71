using UnityEngine;
using System;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager {

	private const string TOTAL_KILLED_ENEMIES = "totalKilledEnemies";
	private const string HUNTER_WEAPON_COUNT = "hunterWeaponCount";
	private const string TUTORIAL_PLAYED = "tutorialPlayed";
	private const string FUEL_VALUE = "fuelValue";
	private const string GAME_CLOSE_TIME = "gameCloseTime";

	public static void setToTalKilledEnemies(int count) {
		PlayerPrefs.SetInt(TOTAL_KILLED_ENEMIES, count);
	}

	public static int totalKilledEnemies() {
		return PlayerPrefs.GetInt(TOTAL_KILLED_ENEMIES, 0);
	}

	public static int getHunterWeaponCount() {
		return PlayerPrefs.GetInt(HUNTER_WEAPON_COUNT, 0);
	}

	public static bool getHasTutorialPlayed(int level) {
		return PlayerPrefs.GetInt(TUTORIAL_PLAYED + level, 0) == 1;
	}

	public static void setTutorialPlayed(int level) {
		PlayerPrefs.SetInt(TUTORIAL_PLAYED + level, 1);
	}

	/// <summary>
	/// Fraction of the tank from 0 to 1; a new player starts full.
	/// </summary>
	public static float getFuelValue() {
		return PlayerPrefs.GetFloat(FUEL_VALUE, 1);
	}

	public static void setFuelValue(float value) {
		PlayerPrefs.SetFloat(FUEL_VALUE, value);
	}

	public static void setGameCloseTime() {
		PlayerPrefs.SetString(GAME_CLOSE_TIME, DateTime.Now.ToBinary().ToString());
	}

	/// <summary>
	/// DateTime.MinValue when the game was never closed.
	/// </summary>
	public static DateTime getGameCloseTime() {
		string saved = PlayerPrefs.GetString(GAME_CLOSE_TIME, "");
		return saved == "" ? DateTime.MinValue : DateTime.FromBinary(long.Parse(saved));
	}
}
