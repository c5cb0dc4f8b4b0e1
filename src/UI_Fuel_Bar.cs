/*
 * Draws a fuel or water bar for the player's chopper. Update sets the fill ratio and the
 * whole-number amount each frame, and the maximum label is refreshed on Start and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Fuel_Bar : MonoBehaviour {

	public enum ResourceType{fuel, water};
	public ResourceType resourceType;
	ChopperControls _chopperControls;
	/// <summary>
	/// Fetched from MenuManagerCity on first use and cached, and looked up again while it is still
	/// null.
	/// </summary>
	ChopperControls chopperControls{

		get{
			if (_chopperControls == null) {
				_chopperControls = MenuManagerCity.instance.chopperControls;
			}
			return _chopperControls;
		}

	}

	public Image Fill;

	public Text Amount;
	public Text MaxAmount;

	void Start () {
		UpdateMaxAmount ();
	}

	public void UpdateMaxAmount(){
		if (resourceType == ResourceType.fuel) {
			MaxAmount.text = "/" + (int)chopperControls.FuelMax;
		} else if (resourceType == ResourceType.water) {
			MaxAmount.text = "/" + (int)chopperControls.WaterMax;
		}
	}
	
	void Update () {
		if (resourceType == ResourceType.fuel) {
			// Fill is the current-to-max ratio, e.g. 30 of 120 gives 0.25; the int cast truncates,
			// so 37.9 shows as 37.
			Fill.fillAmount = chopperControls.Fuel / chopperControls.FuelMax;
			Amount.text = ((int)chopperControls.Fuel).ToString();
		} else {
			Fill.fillAmount = chopperControls.Water / chopperControls.WaterMax;
			Amount.text = ((int)chopperControls.Water).ToString();
		}
	}

	void OnEnable(){
		// Enabling the bar also makes the menu manager refresh its shop window.
		MenuManagerCity.instance.UpdateShopWindow ();
		UpdateMaxAmount ();
	}
}
