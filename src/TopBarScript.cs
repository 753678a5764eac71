using UnityEngine;

/// <summary>
/// The menu's top bar, which shows the fuel.
/// </summary>
public class TopBarScript : MonoBehaviour {

	public TextMesh fuelText;

	void Start () {
		updateFuelData();
	}

	public void updateFuelData () {
		fuelText.text = Mathf.RoundToInt(FuelManager.FuelValue).ToString();
	}
}
