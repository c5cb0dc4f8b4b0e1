using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the army mission's convoy: its route, its vehicles in order, and the bots around it.
/// </summary>
public class ArmyMissionsGenerator : MonoBehaviour {

	public enum ArmyMissionType{Convoy, LinearConvoy};
	public ArmyMissionType CurrentMissionType;

	public Transform[] ConvoyPointsChain;
	public int ChainLength;
	public List<Transform> CorovanVehicles;
	public GameObject[] VehicleChoppers;
	public GameObject[] VehicleCivil;

	private static ArmyMissionsGenerator _instance;
	public static ArmyMissionsGenerator instance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<ArmyMissionsGenerator>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Called after a vehicle joins or leaves the convoy, so each one takes its new place in the line.
	/// </summary>
	public void UpdateCorovanIndexes(){
		for(int i=0;i<CorovanVehicles.Count;i++){
			CorovanVehicles[i].SendMessage("UpdateIndex");
		}
	}
}
