using UnityEngine;

/// <summary>
/// Marks a car as a criminal's; Traffic removes it, and hides MyTube, to make a civil car.
/// </summary>
public class CriminalStats : MonoBehaviour {

	public GameObject MyTube;
}
