// Stand-in for the analytics SDK's LANRIDORFlurry: there is no analytics service here, so events are logged.
using UnityEngine;

public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance = new LANRIDORFlurry();

	public void pSetEventStr(string eventName) { Debug.Log("Event: " + eventName); }

	public void pSetEventKeyVal(string eventName, string value) { Debug.Log("Event: " + eventName + " = " + value); }
}
