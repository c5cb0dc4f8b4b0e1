/*
 * Trigger zone that shows the enter-base button and sets the chopper's OnTheHelipad flag while an
 * object tagged Player is inside, clearing both when it leaves.
 */
using UnityEngine;

public class UI_ShowMeEnterBaseButton : MonoBehaviour {

	ChopperControls chopperControls;
	void Start () {
		// The flag is set on the GameManager player's ChopperControls, not on the collider that
		// entered.
		chopperControls = GameManager.instance.Player.GetComponent<ChopperControls> ();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") ){
			MenuManagerCity.instance.EnterBaseButton.SetActive(true);
			chopperControls.OnTheHelipad = true;
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player") ){
			MenuManagerCity.instance.EnterBaseButton.SetActive(false);
			chopperControls.OnTheHelipad = false;
		}
	}
}
