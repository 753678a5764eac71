using UnityEngine;

/// <summary>
/// The menu's top bar, which shows the fuel.
/// </summary>
public class TopBarScript : MonoBehaviour {

	public TextMesh fuelText;

	public void updateFuelData () {
		fuelText.text = ((int)FuelManager.FuelValue).ToString();
	}
}
