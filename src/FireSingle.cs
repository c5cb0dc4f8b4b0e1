using UnityEngine;

/// <summary>
/// A place that can burn; power below 1 is a weak fire, below 2 a medium one.
/// </summary>
public class FireSingle : MonoBehaviour {

	public float power;
	public string PlaceName;
}
