/*
 * Exercises fuel refill and spending, the top bar readout, saving on pause and quit, the fuel
 * reminder calls, both in-app stores and analytics logging. Each test builds its objects with
 * Make, plays frames through EngineHost, then reads back saved preferences, the Android calls and
 * logs recorded on EngineHost, Billing.Requests or GA.Events. Stored fuel and close time are
 * written before the FuelManager is added, so the manager starts from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FuelAndStoreTest : SceneTest
{
	/// <summary>
	/// The fraction is saved first, so the manager reads it when it starts; Step(0) plays one frame
	/// before the test continues.
	/// </summary>
	static FuelManager StartFuel(float stored)
	{
		PreferenceManager.setFuelValue(stored);
		FuelManager fuel = Make("FuelManager").AddComponent<FuelManager>();
		EngineHost.Step(0);
		return fuel;
	}

	static TopBarScript Bar()
	{
		TopBarScript bar = Make("TopBar").AddComponent<TopBarScript>();
		bar.fuelText = Make("Text").AddComponent<TextMesh>();
		return bar;
	}

	/// <summary>
	/// Moves the saved close time s seconds earlier, written as DateTime.ToBinary text, so the next
	/// start or resume sees that much time away.
	/// </summary>
	static void Away(double s)
	{
		PlayerPrefs.SetString("gameCloseTime", PreferenceManager.getGameCloseTime().AddSeconds(-s).ToBinary().ToString());
	}

	/// <summary>
	/// Six rows of price and description texts are wired into fields item1Price through
	/// item6Description. Substring(5, 4) takes the word after "InApp", so InAppCashHandler sends
	/// offerCash1Selected and onward, and InAppGoldHandler sends offerGold1Selected. The texts come
	/// back comma-joined in row order, price before description.
	/// </summary>
	static string Store<T>() where T : MonoBehaviour, new()
	{
		Make("InAppHandler").AddComponent<InAppHandler>();
		T store = Make("Store").AddComponent<T>();
		var texts = new System.Collections.Generic.List<TextMesh>();
		for (int i = 1; i <= 6; i++)
		{
			foreach (string f in new[] { "Price", "Description" })
			{
				texts.Add(Make(f).AddComponent<TextMesh>());
				Set(store, "item" + i + f, texts.Last());
			}
		}
		EngineHost.Step();
		for (int i = 1; i <= 6; i++)
		{
			store.gameObject.SendMessage("offer" + typeof(T).Name.Substring(5, 4) + i + "Selected");
		}
		return string.Join(",", texts.Select(t => t.text));
	}

	/// <summary>
	/// With a 100 s refill, 0 plus 25 s gives 0.25, shown as "25". A start of 0.9 plus 20 s would
	/// pass full, so it stops at "100" and 1.
	/// </summary>
	[Theory]
	[InlineData(0f, 25, "25", 0.25f)]
	[InlineData(0.9f, 20, "100", 1f)]
	public void PlayingRefillsTheTopBarUpToFull(float stored, float seconds, string shown, float saved)
	{
		PreferenceManager.setFuelValue(stored);
		Make("FuelManager").AddComponent<FuelManager>().maxSecToRefillFuel = 100;
		TopBarScript bar = Bar();
		EngineHost.Run(seconds, 1);

		Assert.Equal(shown, bar.fuelText.text);
		Assert.Equal(saved, PreferenceManager.getFuelValue());
	}

	[Fact]
	public void TopBarShowsFullTankThenRoundedFuel()
	{
		StartFuel(1);
		TopBarScript bar = Bar();
		EngineHost.Step(0);
		Assert.Equal("100", bar.fuelText.text);
		// Two uses from a full tank leave 80, so each use here takes 10.
		FuelManager.UseFuel();
		FuelManager.UseFuel();
		EngineHost.Step(0);
		Assert.Equal("80", bar.fuelText.text);
	}

	[Theory]
	[InlineData(1f, 0.75f, true)]
	[InlineData(0.5f, 0.25f, false)]
	[InlineData(0.125f, 0f, false)]
	public void LevelsSpendFuelToEmptyFillFillsIt(float stored, float left, bool enough)
	{
		// With 25 per level, 1 drops to 0.75 and still allows a level, 0.5 drops to 0.25, which
		// does not, and 0.125 stops at 0 rather than going negative.
		StartFuel(stored).fuelPerLevel = 25;
		FuelManager.UseFuel();
		Assert.Equal(left, PreferenceManager.getFuelValue());
		Assert.Equal(enough, FuelManager.HasEnoughFuelToPlay());

		FuelManager.FillFuel();
		Assert.Equal(100, FuelManager.FuelValue);
	}

	[Fact]
	public void PauseSavesResumeAddsTimeAwayQuitSaves()
	{
		GameObject fuel = StartFuel(0.5f).gameObject;
		// Sixty seconds of play take 0.5 to 0.6, and another 60 s away give 0.7, so a full refill
		// takes 600 s by default.
		EngineHost.Run(60, 1);
		EngineHost.Send(fuel, "OnApplicationPause", true);
		Assert.Equal(0.6f, PreferenceManager.getFuelValue(), 3);

		Away(60);
		EngineHost.Send(fuel, "OnApplicationPause", false);
		EngineHost.SendToAll("OnApplicationQuit");
		Assert.Equal(0.7f, PreferenceManager.getFuelValue(), 3);
		Assert.True((System.DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds < 1);
	}

	[Theory]
	[InlineData(60, 0.6f)]
	[InlineData(1000, 1f)]
	public void StartAndResumeAddTimeAwayUpToFull(double away, float expected)
	{
		// With 60 s away, 0.5 becomes 0.6, and 1000 s is capped at 1. The resume right after start
		// must add nothing more.
		PreferenceManager.setGameCloseTime();
		Away(away);
		GameObject fuel = StartFuel(0.5f).gameObject;
		Assert.Equal(expected, FuelManager.FuelPercentage, 3);
		EngineHost.Send(fuel, "OnApplicationPause", false);
		Assert.Equal(expected, FuelManager.FuelPercentage, 3);
	}

	[Fact]
	public void ReminderStopsOnStartAndIsSetOnQuit()
	{
		StartFuel(0.25f);
		Make("Bell", tag: "FuelServiceManager").AddComponent<FuelPushServiceHandler>();
		EngineHost.Step(0);
		Assert.Equal("AndroidJNI.AttachCurrentThread", EngineHost.JavaCalls[0].Key);
		Assert.EndsWith(".StopService", EngineHost.JavaCalls[1].Key);

		EngineHost.SendToAll("OnApplicationQuit");
		Assert.EndsWith(".appExit", EngineHost.JavaCalls[2].Key);
		// The test expects the thread attach, then StopService, and on quit appExit with exactly
		// these five arguments.
		Assert.Equal(new object[] { 450000, 86400, "", "", "" }, EngineHost.JavaCalls[2].Value);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(-1000)]
	public void ReminderTurnsNoTimeLeftToMinus2000s(int seconds)
	{
		StartFuel(1);
		Make("Bell").AddComponent<FuelPushServiceHandler>().AppExit(seconds);
		// Both zero and negative time left must reach appExit as -2000000 in the first argument.
		Assert.Equal(-2000000, EngineHost.JavaCalls.Last().Value[0]);
	}

	[Fact]
	public void CashStoreShowsRowsAndAsksForOffersButTheEmptyOne()
	{
		Assert.Equal("$ 0.99,250 CASH,$ 1.99,500 CASH,$ 2.99,1000 CASH,$ 4.99,2500 CASH,$ 7.99,5000 CASH,$ 9.99,10000 CASH", Store<InAppCashHandler>());
		// The sixth cash offer makes no request, and the first one logs that its purchase was not
		// completed.
		Assert.Equal(new[] { "sab.250cash", "sab.500cash", "sab.1000cash", "sab.2500cash", "sab.5000cash" }, Billing.Requests);
		Assert.Contains("Purchase not completed: sab.250cash", EngineHost.Logs);
	}

	[Fact]
	public void GoldStoreShowsRowsAndAsksForOffers()
	{
		Assert.Equal("$ 1,10 GOLD,$ 4,50 GOLD,$ 7,100 GOLD,$ 12,200 GOLD,$ 25,500 GOLD,$ 35,750 GOLD", Store<InAppGoldHandler>());
		Assert.Equal(new[] { "fkb.10bars", "fkb.50bars", "fkb.100bars", "fkb.200bars", "fkb.500bars", "fkb.750bars" }, Billing.Requests);
	}

	[Fact]
	public void AnalyticsLogsDesignAndBusinessEvents()
	{
		EventLogManager.logGAEvents("Win");
		EventLogManager.logGABusinessEvents("Gold", 99);
		Assert.Equal(new[] { "design Win", "business Gold USD 99" }, GA.Events);
	}
}
