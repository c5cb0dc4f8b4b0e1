// Stand-in for the ad SDK's GBNHZshow: there is no ad network here, so Show logs the placement and shows nothing.
using UnityEngine;

public class GBNHZshow
{
	public static GBNHZshow Instance = new GBNHZshow();

	public void Show(string placement) { Debug.Log("GBNHZshow: " + placement); }
}
