using UnityEngine;

/// <summary>
/// Tests on the helicopter city scene of the example host.
/// </summary>
public abstract class CityScene : EngineTest {

	protected MenuManagerCity menu;
	protected ChopperControls heli;

	/// <summary>Builds the city scene, lets an extra part join it before it wakes, and runs its first frame.</summary>
	protected void City(System.Action<Transform> extra = null){
		GameObject scene = Scenes.City();
		if(extra != null) extra(scene.transform);
		scene.SetActive(true);
		Host.Frame();
		menu = MenuManagerCity.instance;
		heli = menu.chopperControls;
	}

	protected static T Inactive<T>(string name) where T : Component {
		return Scenes.Obj(name, null, false).AddComponent<T>();
	}

	protected void PressP(){
		Input.keys.Add(KeyCode.P);
		Host.Frame();
		Input.keys.Clear();
	}
}
