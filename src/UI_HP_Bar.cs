/*
 * Shows the player's HP from its Stats, updating the fill and the whole-number value every frame,
 * with the maximum set once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HP_Bar : MonoBehaviour {

	Stats stats;

	public Image Fill;

	public Text Amount;
	public Text MaxAmount;

	void Start () {
		stats = GameManager.instance.Player.GetComponent<Stats> ();
		UpdateMaxAmount ();
	}

	void UpdateMaxAmount(){
		MaxAmount.text = "/" + (int)stats.Max_HP;
	}
	
	void Update () {
		// Image clamps fillAmount to 0 to 1, but the number can go negative, since Stats lets HP
		// fall below zero.
		Fill.fillAmount = stats.HP / stats.Max_HP;
		Amount.text = ((int)stats.HP).ToString ();
	}
}
