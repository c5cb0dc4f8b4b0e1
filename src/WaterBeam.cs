using UnityEngine;

/// <summary>
/// The helicopter's water cannon beam.
/// </summary>
public class WaterBeam : MonoBehaviour {

	public void DeactivateWaterCannon(){
		gameObject.SetActive(false);
	}
}
