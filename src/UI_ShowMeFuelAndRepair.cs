/*
 * Trigger zone that shows the fuel-and-repair button and sets the chopper's OnTheHelipad flag
 * while an object tagged Player is inside, clearing both when it leaves.
 */
using UnityEngine;

public class UI_ShowMeFuelAndRepair : MonoBehaviour {

	ChopperControls chopperControls;
	void Start () {
		chopperControls = GameManager.instance.Player.GetComponent<ChopperControls> ();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") ){
			MenuManagerCity.instance.FuelAndRepairButton.SetActive(true);
			chopperControls.OnTheHelipad = true;
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player") ){
			MenuManagerCity.instance.FuelAndRepairButton.SetActive(false);
			// This shares OnTheHelipad with the enter-base zone, so leaving either zone clears the
			// flag.
			chopperControls.OnTheHelipad = false;
		}
	}
}
