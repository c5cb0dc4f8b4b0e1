using UnityEngine;

/// <summary>
/// A fired rocket, carrying the damage its launcher gave it.
/// </summary>
public class Missile : MonoBehaviour {

	public float Damage;
}
