// Stand-in for the ad SDK's GBNHZinit: there is no ad network here, so each new listener is told on the next frame that the ads did not load.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GBNHZinit
{
	static List<Action<bool>> listeners = new List<Action<bool>>();

	public static void AddOnLoadListener(Action<bool> listener)
	{
		listeners.Add(listener);
		Host.Later(() => { if (listeners.Contains(listener)) listener(false); });
	}

	public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }
}
