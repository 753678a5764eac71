// Stand-in for the game-analytics SDK (GA): a small working replacement that records each event in
// GA.Events instead of sending it.
using System.Collections.Generic;

public static class GA
{
	public static readonly List<string> Events = new List<string>();

	public static class API
	{
		public static readonly GA_Design Design = new GA_Design();
		public static readonly GA_Business Business = new GA_Business();
	}
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		GA.Events.Add("design " + eventName);
	}
}

public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount)
	{
		GA.Events.Add("business " + eventName + " " + currency + " " + amount);
	}
}
