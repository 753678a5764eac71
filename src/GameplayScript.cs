using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GameplayScript : MonoBehaviour
{
	private const float LVLCOMPLETE_DELAY = 2.0f;
	[SerializeField]
	private TextMesh hummingMissileCount;
	public TextMesh totalCoins;
	public TextMesh totalFuel;
	private tk2dSprite Background;
	public GameObject enemyContainer;
	private int totalEnemies = 0;
	public bool isLevelComplete = false;
	public bool hasLevelFaild = false;
	public HUDScript hud;
	
	// Use this for initialization
	void Start()
	{
		// Runs before calculateEnemiesCount, so totalEnemies is still zero here; only the alive
		// count and HUD are set.
		updateEnemyCount();
		// The stored total is set to 30 whatever the container holds.
		Constant.totalEnemyCount = 30;
		Constant.isGamePaused = false;
		calculateEnemiesCount();
		
	}
	
	public void updateEnemyCount()
	{
		int count = 0;
		
		// Counts only tagged objects with an Enemy component whose isAlive is set; with no such
		// enemies the stored count and HUD are left unchanged.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		foreach (var item in enemies)
		{
			if (item.GetComponent<Enemy>() != null && item.GetComponent<Enemy>().isAlive)
			{
				count++;
				// The stored count and the HUD are refreshed on every match, so the last write
				// holds the full total.
				Constant.AliveEnemyCount = count;
				hud.setZombieCount();
			}
			
		}
	}
	
	public void onRetryPressed()
	{
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
	}
	
	public void onTankDestroyed(string objectName)
	{
		totalEnemies--;
		setGameplayData();
		if (totalEnemies == 0)
		{
			
			isLevelComplete = true;
			Invoke("showLvelCompletePlusAchievements", LVLCOMPLETE_DELAY);
			
		}
	}
	
	public void OnEnemyKilled()
	{
		
		int count = 0;
		Constant.totalKilledEnemiesCount = Constant.totalKilledEnemiesCount + 1;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		foreach (var item in enemies)
		{
			if (item.GetComponent<Enemy>() != null && item.GetComponent<Enemy>().isAlive)
			{
				count++;
				Constant.AliveEnemyCount = count;
				hud.setZombieCount();
			}
			
		}
		// Once no enemy is left alive, the tutorial's step 4 advances where the level has one.
		if (count == 0 && GameObject.FindGameObjectWithTag("TutorialHandler") != null)
		{
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(4);
		}
		// isLevelComplete keeps the panel from being queued twice when several kills land after
		// the last enemy is counted.
		if (count == 0 && !isLevelComplete)
		{
			
			
			isLevelComplete = true;
			Constant.AliveEnemyCount = 0;
			hud.setZombieCount();
			StartCoroutine(showLevelCompleteDialog());
			
		}
		showAchievements();
	}
	
	private void showAchievements()
	{
		// The running total is saved before the thresholds are read back, so the current kill
		// counts.
		PreferenceManager.setToTalKilledEnemies(Constant.totalKilledEnemiesCount);
		// Ranges below 100 do not overlap, so one of the first five unlocks fires per call; from
		// 100 on, each higher threshold also unlocks the lower ones, e.g. 260 kills unlocks IDs 6
		// and 7.
		if (PreferenceManager.totalKilledEnemies() >= 1 && PreferenceManager.totalKilledEnemies() < 5)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_1");
		}
		if (PreferenceManager.totalKilledEnemies() >= 5 && PreferenceManager.totalKilledEnemies() < 10)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_2");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 10 && PreferenceManager.totalKilledEnemies() < 20)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_3");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 20 && PreferenceManager.totalKilledEnemies() < 50)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_4");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 50 && PreferenceManager.totalKilledEnemies() < 100)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_5");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 100)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_6");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 250)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_7");	
		}
		if (PreferenceManager.totalKilledEnemies() >= 500)
		{															
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_8");	
		}
	}
	
	public void showLvelCompletePlusAchievements()
	{
		StartCoroutine(showLevelCompleteDialog());
		showAchievements();
	}
	
	private IEnumerator showLevelCompleteDialog()
	{
		// The panel appears after a short pause and is skipped if the level has failed meanwhile.
		yield return new WaitForSeconds(.4f);
		if (!hasLevelFaild)
		{	
			hud.showLevelCompletePanel();
		}
	}
	
	public void setGameplayData()
	{
		// Killed count is the starting total minus what remains, e.g. 12 at start and 9 left gives
		// 3.
		Constant.GameplayData.EnemiesKilled = Constant.totalEnemies - totalEnemies;
		Constant.GameplayData.BulletsLeft = Constant.totalBullets;
		Constant.GameplayData.Score = Constant.totalScore;
		getActiveEnemies();
	}
	
	void LateUpdate ()
	{
		// Runs every frame, so a pause flag set anywhere takes effect by the end of that frame.
		Time.timeScale = Constant.isGamePaused == true ? 0 : 1;
    }
	
	
	// whenever tank is destroyed we gonna reduce enemy count
	// when total enemies are 0 we have complete current level
	#region Methods
	
	public int getTotalEnemies()
	{
		return totalEnemies;
	}
	
	private void calculateEnemiesCount()
	{
		// Only direct children of the container are counted, active or not.
		foreach (Transform item in enemyContainer.transform)
		{
			totalEnemies++;
		}
		Constant.totalEnemies = totalEnemies;
	}
	
	void OnDestroy()
	{
	}
	
	public void reduceTotalEnemies(int count)
	{
		totalEnemies -= count;
	}
	
	/**
	 * this will create list of only active enemies remaining
	 * will be mostly used for upgrade remaining enemies,
	 * otherwise the value will be cleared
	 */ 
	public void getActiveEnemies()
	{

		// The list is rebuilt from scratch so names from an earlier call do not linger.
		Constant.GameplayData.EnemiesRemainingName.Clear();


		foreach (Transform item in enemyContainer.transform)
		{
			// Dont add following if active state is false
			if (item.gameObject.activeSelf)
			{
				Constant.GameplayData.EnemiesRemainingName.Add(item.gameObject.name);
			}

		}
	}
	
	public void deactivateEnemies()
	{
		foreach (Transform item in enemyContainer.transform)
		{
			// Matching is by name, so children sharing a name with a kept enemy stay active; the
			// list is emptied afterwards.
			if (!Constant.GameplayData.EnemiesRemainingName.Contains(item.gameObject.name))
			{
				item.gameObject.SetActive(false);
			}
		}
		Constant.GameplayData.EnemiesRemainingName.Clear();
	}
	
	public void changeGraphics()
	{
		// Concrete blocks and doors objects
		GameObject[] concreteBlocks = GameObject.FindGameObjectsWithTag("ConcreteWall");
		// Reflective blocks and doors objects
		GameObject[] reflectiveBlocks = GameObject.FindGameObjectsWithTag("ReflectingWall");
		// Wooden blocks
		GameObject[] woodenMovePieces = GameObject.FindGameObjectsWithTag("WoodenMovePieces");
		
		/* Only to change graphics of doors */

		GameObject[] woodenDoor = GameObject.FindGameObjectsWithTag("ButtonWallDoor");

		// changing graphics for concrete
		foreach (var item in concreteBlocks)
		{
			// if object has no sprite component we will continue
			tk2dSprite sprite = item.GetComponent<tk2dSprite>();
			if (!sprite)
				continue;
			
			
			sprite.spriteId = 	Constant.ClassSpriteID.getConcreteBlockId();
		}
		// changing graphics for reflective blocks
		foreach (var item in reflectiveBlocks)
		{
			// StreetLight shares the reflective tag but keeps its own sprite.
			if (item.name.Equals("StreetLight"))
				continue;
			// if object has no sprite component we will continue
			tk2dSprite sprite = item.GetComponent<tk2dSprite>();
			if (!sprite)
				continue;

			sprite.spriteId = 	Constant.ClassSpriteID.getReflectiveBlockId();
		}
		
		// changing graphics for Wooden Door Pieces
		foreach (var item in woodenDoor)
		{
			// if object has no sprite component we will continue
			tk2dSprite sprite = item.GetComponent<tk2dSprite>();
			if (!sprite)
				continue;
			// Door objects whose name contains lower-case "left" take the left sprite; all others
			// take the right one.
			sprite.spriteId = item.name.Contains("left") ? Constant.ClassSpriteID.getLeftDoorIds() : Constant.ClassSpriteID.getRightDoorIds();
		}
	}
	
	public void setHummingMissileCount()
	{
		hummingMissileCount.text = "x " + PreferenceManager.getHunterWeaponCount();
	}

	#endregion
	
}
