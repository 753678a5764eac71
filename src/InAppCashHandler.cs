/*
 * On Start, caches the InAppHandler component found on the object named "InAppHandler". It then
 * writes each row's price with a "$ " prefix and each row's amount with a " CASH" suffix from the
 * Constant arrays. Each offerCashNSelected method forwards a fixed product identifier to
 * InAppHandler.purchasItem through the cached handler, so selections only work after Start has
 * run.
 */
using UnityEngine;

/// <summary>
/// Fills six cash store rows from Constant; both arrays need at least six entries or Start throws.
/// </summary>
public class InAppCashHandler : MonoBehaviour {

	InAppHandler inapp;
	
	public TextMesh item1Description;
	public TextMesh item2Description;
	public TextMesh item3Description;
	public TextMesh item4Description;
	public TextMesh item5Description;
	public TextMesh item6Description;
	
	int[] InAppCashItemsDescription;
	
	double[] InAppCashItems;
	public TextMesh item1Price;
	public TextMesh item2Price;
	public TextMesh item3Price;
	public TextMesh item4Price;
	public TextMesh item5Price;
	public TextMesh item6Price;
	// Use this for initialization
	void Start () {
		// If no object has this name, Find returns null and the GetComponent call throws, leaving
		// every row empty.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		
		InAppCashItems = Constant.InAppPriceForCash;
		
		// Prices are doubles printed with default ToString, so 0.99 shows as "$ 0.99" and 1.0 as
		// "$ 1". The decimal separator follows the current culture.
		item1Price.text = "$ " + InAppCashItems[0].ToString();
		item2Price.text = "$ " + InAppCashItems[1].ToString();
		item3Price.text = "$ " + InAppCashItems[2].ToString();
		item4Price.text = "$ " + InAppCashItems[3].ToString();
		item5Price.text = "$ " + InAppCashItems[4].ToString();
		item6Price.text = "$ " + InAppCashItems[5].ToString();
		
		InAppCashItemsDescription = Constant.InAppItemsForCash;
		
		// Amounts are ints, e.g. an entry of 40 shows as "40 CASH".
		item1Description.text = InAppCashItemsDescription[0].ToString()+ " CASH";
		item2Description.text = InAppCashItemsDescription[1].ToString()+ " CASH";
		item3Description.text = InAppCashItemsDescription[2].ToString()+ " CASH";
		item4Description.text = InAppCashItemsDescription[3].ToString()+ " CASH";
		item5Description.text = InAppCashItemsDescription[4].ToString()+ " CASH";
		item6Description.text = InAppCashItemsDescription[5].ToString()+ " CASH";
	}

	void offerCash1Selected()
	{
		// Row n's method passes row n's identifier; the pricing and outcome are left to
		// InAppHandler.
		inapp.purchasItem ("sab.250cash");
	}
	
	void offerCash2Selected()
	{
		inapp.purchasItem ("sab.500cash");
	}
	
	void offerCash3Selected()
	{
		inapp.purchasItem ("sab.1000cash");
	}
	
	void offerCash4Selected()
	{
		inapp.purchasItem ("sab.2500cash");
	}
	
	void offerCash5Selected()
	{
		inapp.purchasItem ("sab.5000cash");
	}
	
	void offerCash6Selected()
	{
		inapp.purchasItem ("");
	}
}
