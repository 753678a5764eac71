/*
 * Keeps a fuel level that refills over time: secondsPlayed counts up to maxSecToRefillFuel, and
 * fuelValue is their ratio. Playing a level costs fuelPerLevel out of maxFuel. The level and close
 * time are saved through PreferenceManager so that time spent away is credited on resume. The
 * static members read the instance set in Start, so Start must run first.
 */
using UnityEngine;
using System;

/*

	Log Playerprefs when game goes to background and log the time
	When game open again befor 10 min then increment fuel every second
	else fill fuel


*/

public class FuelManager : MonoBehaviour {

	private static FuelManager instance;
	private static float TimerPerOneFuel = 60;

	public float secondsPlayed;
	public float maxSecToRefillFuel = 600f; // in seconds

	/// <summary>
	/// FuelValue scales this by maxFuel; for example, 0.5 with maxFuel 100 reads as 50.
	/// </summary>
	private static float fuelValue; // 0 to 1
	private static float fuelValuePreviousSession;
	 
	public float maxFuel = 100;
	public float fuelPerLevel = 10;
	public static float FuelValue
	{
		get
		{
			return fuelValue * instance.maxFuel;
		}
	}
	public static float FuelValueMax
	{
		get
		{
			return instance.maxFuel;
		}
	}
	public static float FuelPercentage
	{
		get
		{
			return fuelValue;
		}
	}
	public static float RemainingSeconds
	{
		get
		{
			// Seconds still needed for a full tank; for example, max 600 and fuelValue 0.25 gives
			// 450.
			return (1 - fuelValue) * instance.maxSecToRefillFuel;
		}
	}
	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		print ("Hook for android");
		// Runs the resume path once at startup to load the saved fuel plus the time since the
		// saved close time.
		OnApplicationPause (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		secondsPlayed += Time.deltaTime;
		if(secondsPlayed > maxSecToRefillFuel)
			secondsPlayed = maxSecToRefillFuel;

		// A stored value of exactly 1 pins the timer at full.
		if(PreferenceManager.getFuelValue() == 1)
		{
			secondsPlayed = maxSecToRefillFuel;
		}

		fuelValue = secondsPlayed / maxSecToRefillFuel;

		// Writes the value back and refreshes the top bar only while the stored value is in the 0
		// to 1 range and a TopBar object exists.
		if(secondsPlayed <= maxSecToRefillFuel && PreferenceManager.getFuelValue() < 1 && PreferenceManager.getFuelValue() >=0)
		{
			if(GameObject.Find("TopBar") != null)
			{
				PreferenceManager.setFuelValue(fuelValue);
				GameObject.Find("TopBar").GetComponent<TopBarScript>().updateFuelData();
			}
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)	
		{	
			PreferenceManager.setGameCloseTime();
			PreferenceManager.setFuelValue(fuelValue);	
		}
		else
		{
			print ("OnApplicationResume");
			fuelValuePreviousSession = PreferenceManager.getFuelValue();
			secondsPlayed = maxSecToRefillFuel * fuelValuePreviousSession;

			DateTime lastTime = PreferenceManager.getGameCloseTime();
			if(lastTime != DateTime.MinValue)
			{
				// For example, a saved 0.5 with max 600 is 300 seconds; 200 seconds away makes it
				// 500, which reads as about 0.83.
				secondsPlayed += (float)(DateTime.Now - lastTime).TotalSeconds;
			}
			if(secondsPlayed > maxSecToRefillFuel)
				secondsPlayed = maxSecToRefillFuel;

			fuelValue = secondsPlayed / maxSecToRefillFuel;
		}

	}

	private void FillFuelLocal()
	{
		secondsPlayed = maxSecToRefillFuel;
		fuelValue = secondsPlayed / maxSecToRefillFuel;
		
		PreferenceManager.setFuelValue(fuelValue);
	}
	
	public static void FillFuel()
	{
		instance.FillFuelLocal();
	}

	
	private void UseFuelLocal()
	{
		// For example, 10 of 100 removes 0.1. secondsPlayed is then set to match so the refill
		// continues from the new level.
		fuelValue -= fuelPerLevel / maxFuel;
		if (fuelValue < 0)
		{
			fuelValue = 0;
		}
		secondsPlayed = maxSecToRefillFuel * fuelValue;
		
		PreferenceManager.setFuelValue(fuelValue);
	}
	
	public static void UseFuel()
	{
		instance.UseFuelLocal();
	}

	public static bool HasEnoughFuelToPlay()
	{
		// The check is strictly greater, so with fuelPerLevel 10 and maxFuel 100, exactly 10 fuel
		// is not enough.
		if (FuelValue > instance.fuelPerLevel)
		{
			return true;
		}
		return false;
	}
	void OnApplicationQuit() {
		PreferenceManager.setGameCloseTime();
		PreferenceManager.setFuelValue(fuelValue);	
	}
		
	public static int getTimeToFill() {
		return (int)Constant.timeToNotify;
	}
}
