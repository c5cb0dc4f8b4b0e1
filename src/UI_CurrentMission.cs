/*
 * Fills the mission panel from the selected fire place each time it is enabled: description, fire
 * power name and money reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CurrentMission : MonoBehaviour {

    public Text missionInfo;
    public Text CargoType;
    public Text Reward;

    // Use this for initialization
    void OnEnable()
    {
        missionInfo.text = FireMissionGenerator.instance.SelectedFirePlace.Info;
        // The cast turns the stored power into its FirePower member name; a value without a member
        // prints as a number.
        CargoType.text = ((FireMissionGenerator.FirePower)FireMissionGenerator.instance.SelectedFirePlace.firePower).ToString();
        Reward.text = FireMissionGenerator.instance.SelectedFirePlace.MoneyReward.ToString();
    }
	
	
	void Update () {
		
	}
}
