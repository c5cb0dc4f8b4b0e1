/*
 * Shows the player's remaining rockets and a bar for the ammo fraction, which shows reload
 * progress during a recharge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Rockets : MonoBehaviour {

	Shooting shooting;

	public Image Fill;

	public Text RocketsAmount;

	void Start () {
		shooting = GameManager.instance.Player.GetComponent<Shooting> ();
	}
	
	void Update () {
		RocketsAmount.text = ((shooting.MaxAmmo) - shooting.CurrentSource).ToString ();
		if (shooting.Charged) {
			// With MaxAmmo 12 and CurrentSource 3, the text reads 9 and the fill is 0.75.
			Fill.fillAmount = 1 - ((float)shooting.CurrentSource / shooting.MaxAmmo);
		} else {
			Fill.fillAmount = shooting.RechargeTimer / shooting.Recharge;
		}

	}

	public void BTN_Recharge(){

		// Forces Shooting into a recharge, which refills after Recharge seconds, counted from
		// RechargeTimer's current value.
		shooting.Charged = false;
		shooting.ReadyToShoot = false;
	}
}
