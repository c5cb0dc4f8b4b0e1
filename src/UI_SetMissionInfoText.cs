using UnityEngine;
using UnityEngine.UI;

public class UI_SetMissionInfoText : MonoBehaviour {

	public Text MissionInfo;
	public Text CargoType;
	public Text RewardAmount;

	// Use this for initialization
	void Start () {
		
	}

	public void GenerateText(CityMissionGenerator.Cargo cargo){
		MissionInfo.text = cargo.Info;
		// Light cargo is shown as Light; any other type as Heavy.
		if (cargo.cargoType == CityMissionGenerator.CargoType.Light) {
			CargoType.text = "Light";
		} else {
			CargoType.text = "Heavy";
		}
		RewardAmount.text = cargo.MoneyReward.ToString();
	}

	public void GenerateText(FireMissionGenerator.FirePlace firePlace){
		MissionInfo.text = firePlace.Info;
		// Thresholds: below 1 Weak, below 2 Medium, otherwise Heavy.
		if (firePlace.firePower < 1) {
			CargoType.text = "Weak";
		} else if (firePlace.firePower < 2) {
			CargoType.text = "Medium";
		} else {
			CargoType.text = "Heavy";
		}
		RewardAmount.text = firePlace.MoneyReward.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
