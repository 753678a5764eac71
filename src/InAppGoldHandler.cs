/*
 * On Start, caches the InAppHandler component on the object named "InAppHandler". It then fills
 * each row's price text with a "$ " prefix and each row's amount text with a " GOLD" suffix. Each
 * offerGoldNSelected method sends its own product identifier to InAppHandler.purchasItem through
 * that cached handler, so a selection made before Start has run has no handler to use.
 */
using UnityEngine;

/// <summary>
/// Fills six gold store rows from Constant; both arrays need at least six entries or Start throws.
/// </summary>
public class InAppGoldHandler : MonoBehaviour {

	InAppHandler inapp;
	
	public TextMesh item1Description;
	public TextMesh item2Description;
	public TextMesh item3Description;
	public TextMesh item4Description;
	public TextMesh item5Description;
	public TextMesh item6Description;
	
	int[] InAppGoldItemsDescription;
	
	double[] InAppGoldItems;
	public TextMesh item1Price;
	public TextMesh item2Price;
	public TextMesh item3Price;
	public TextMesh item4Price;
	public TextMesh item5Price;
	public TextMesh item6Price;
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no object has this name, and the GetComponent call
		// then throws before any row is filled.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		
		InAppGoldItems = Constant.InAppPriceForGold;
		
		// Default double formatting drops trailing zeros, e.g. 4.0 prints as "$ 4" and 4.99 as "$
		// 4.99", with a culture-dependent decimal separator.
		item1Price.text = "$ " + InAppGoldItems[0].ToString();
		item2Price.text = "$ " + InAppGoldItems[1].ToString();
		item3Price.text = "$ " + InAppGoldItems[2].ToString();
		item4Price.text = "$ " + InAppGoldItems[3].ToString();
		item5Price.text = "$ " + InAppGoldItems[4].ToString();
		item6Price.text = "$ " + InAppGoldItems[5].ToString();
		
		InAppGoldItemsDescription = Constant.InAppItemsForGold;
		
		// Whole-number amounts, e.g. an entry of 75 shows as "75 GOLD".
		item1Description.text = InAppGoldItemsDescription[0].ToString()+ " GOLD";
		item2Description.text = InAppGoldItemsDescription[1].ToString()+ " GOLD";
		item3Description.text = InAppGoldItemsDescription[2].ToString()+ " GOLD";
		item4Description.text = InAppGoldItemsDescription[3].ToString()+ " GOLD";
		item5Description.text = InAppGoldItemsDescription[4].ToString()+ " GOLD";
		item6Description.text = InAppGoldItemsDescription[5].ToString()+ " GOLD";
	}

	void offerGold1Selected()
	{
		// The identifiers differ per row; the matching text comes only from the array order in
		// Constant.
		inapp.purchasItem ("fkb.10bars");
	}
	
	void offerGold2Selected()
	{
		inapp.purchasItem ("fkb.50bars");
	}
	
	void offerGold3Selected()
	{
		inapp.purchasItem ("fkb.100bars");
	}
	
	void offerGold4Selected()
	{
		inapp.purchasItem ("fkb.200bars");
	}
	
	void offerGold5Selected()
	{
		inapp.purchasItem ("fkb.500bars");
	}
	
	void offerGold6Selected()
	{
		inapp.purchasItem ("fkb.750bars");
	}
}
