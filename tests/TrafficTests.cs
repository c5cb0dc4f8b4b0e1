/*
 * Checks that Traffic spawns civil cars at suitable waypoints and retries spawns it could not
 * place, and that a brake zone flags cars entering and leaving it. The Traffic helper adds a main
 * camera and a criminal-car prefab and activates the Traffic object last; the tests then step
 * frames and count the Car objects in the scene.
 */
using UnityEngine;
using Xunit;

public class TrafficTests : EngineTest {

	static WP Waypoint(float x, float z){
		WP wp = Scenes.Add<WP>("WP", null);
		wp.transform.position = new Vector3(x, 0, z);
		return wp;
	}

	static Traffic Traffic(){
		Scenes.Add<Camera>("MainCamera", null).tag = "MainCamera";
		GameObject prefab = Host.Prefab("CriminalCar");
		prefab.AddComponent<Car>();
		prefab.AddComponent<CriminalStats>().MyTube = Scenes.Obj("Tube", prefab.transform);
		// Created inactive and activated only after CriminalPrefab is set, so code that runs on
		// activation sees the prefab list.
		Traffic traffic = Scenes.Obj("Traffic", null, false).AddComponent<Traffic>();
		traffic.CriminalPrefab = new GameObject[] { prefab };
		traffic.gameObject.SetActive(true);
		return traffic;
	}

	[Fact]
	public void TrafficSpawnsCivilCarsAtWaypointsNearbyAndOutOfSight(){
		// Of four waypoints only the one behind the camera and the one 100 to the side get cars;
		// the one 50 ahead in view and the one 300 away stay empty.
		WP behind = Waypoint(0, -50), side = Waypoint(100, 0);
		Waypoint(0, 50);
		Waypoint(300, 0);
		Traffic();
		Host.Frame();
		Car[] cars = Object.FindObjectsOfType<Car>();
		Assert.Equal(20, cars.Length);
		foreach(Car car in cars){
			// Cars come from the criminal prefab but are renamed CarBotCivil, tagged CanDamage,
			// stripped of CriminalStats and have their Tube child hidden.
			Assert.Equal("CarBotCivil", car.name);
			Assert.Equal("CanDamage", car.tag);
			Assert.Equal(Car.BotType.Civil, car.botType);
			Assert.True(car.current_wp == behind.transform || car.current_wp == side.transform);
			Assert.Equal(car.current_wp.position, car.transform.position);
			Assert.Null(car.GetComponent<CriminalStats>());
			Assert.False(car.transform.FindChild("Tube").gameObject.activeSelf);
		}
	}

	[Fact]
	public void LostCarsAreRetriedOnceASecond(){
		Waypoint(0, 50);
		Traffic();
		Host.Frame();
		// With the only waypoint in view every attempt fails: 22 pieces mean 21 log lines.
		Assert.Equal(22, log.ToString().Split("Can't spawn car").Length);
		// Turning the camera around puts the waypoint behind it; no car appears in the next 49
		// frames, one appears within 2 more, and a second after 51 more, one car per retry.
		Camera.main.transform.eulerAngles = new Vector3(0, 180, 0);
		Host.Frame(49);
		Assert.Empty(Object.FindObjectsOfType<Car>());
		Host.Frame(2);
		Assert.Single(Object.FindObjectsOfType<Car>());
		Host.Frame(51);
		Assert.Equal(2, Object.FindObjectsOfType<Car>().Length);
	}

	[Fact]
	public void BrakeZoneFlagsTheCarsInside(){
		breakzone zone = Scenes.Add<breakzone>("BrakeZone", null);
		Car car = Scenes.Add<Car>("Car", null);
		Collider carCollider = car.gameObject.AddComponent<Collider>();
		// Entering sets inBrakeZone on the car, a collider without a Car is ignored, and leaving
		// clears the flag.
		zone.SendMessage("OnTriggerEnter", carCollider);
		Assert.True(car.inBrakeZone);
		zone.SendMessage("OnTriggerEnter", Scenes.Add<Collider>("Wall", null));
		zone.SendMessage("OnTriggerExit", carCollider);
		Assert.False(car.inBrakeZone);
	}
}
