// Stand-in for the app store's billing service: not rebuilt. It records each purchase asked for and
// always answers unpaid.
using System.Collections.Generic;

public static class Billing
{
	public static readonly List<string> Requests = new List<string>();

	public static bool Purchase(string productId)
	{
		Requests.Add(productId);
		return false;
	}
}
