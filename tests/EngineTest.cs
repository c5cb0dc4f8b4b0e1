using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty stand-in engine: no objects, no saved values, time scale 1, and the
/// console captured so that logged ads and events can be read.
/// </summary>
public class EngineTest {

	protected StringWriter log = new StringWriter();

	public EngineTest(){
		Host.Reset();
		Screen.height = 1080;
		Random.InitState(7);
		System.Console.SetOut(log);
	}

	protected static void TouchAt(float x, float y, TouchPhase phase, int finger = 1, float dx = 0, float dy = 0){
		Input.touches = new Touch[] { new Touch { fingerId = finger, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase } };
	}
}
