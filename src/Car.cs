using UnityEngine;

/// <summary>
/// A city car: the waypoint it drives from, its kind, and whether it is inside a brake zone.
/// </summary>
public class Car : MonoBehaviour {

	public enum BotType{Civil};
	public Transform current_wp;
	public BotType botType;
	public bool inBrakeZone;
}
