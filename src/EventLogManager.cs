using UnityEngine;

public static class EventLogManager
{
	/// <summary>
	/// Logs the design events.
	/// </summary>
	/// <param name="EventName">Event name.</param>
	public static void logGAEvents(string EventName){
			GA.API.Design.NewEvent (EventName);
	}
	
	/// <summary>
	/// Logs the GA business events.
	/// </summary>
	/// <param name="EventName">Event name.</param>
	/// <param name="amount">Amount spent.</param>
	public static void logGABusinessEvents(string EventName,int amount){
		// Records a business event with amount in USD.
		GA.API.Business.NewEvent (EventName,"USD",amount);
	}	
}
