using UnityEngine;

/// <summary>
/// Asks the store for a product; an offer with no product id asks nothing.
/// </summary>
public class InAppHandler : MonoBehaviour {

	public void purchasItem (string productId) {
		if (productId == "") {
			return;
		}
		if (!Billing.Purchase(productId)) {
			Debug.Log("Purchase not completed: " + productId);
		}
	}
}
