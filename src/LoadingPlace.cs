using UnityEngine;

/// <summary>
/// A cargo place; its difficulty multiplies the reward of missions that load or unload here.
/// </summary>
public class LoadingPlace : MonoBehaviour {

	public float Difficulty;
	public string LocationName;
}
