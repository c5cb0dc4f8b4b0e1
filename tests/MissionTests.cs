/*
 * Drives the cargo, fire and photo missions through the shared city scene that City builds. Each
 * test builds the city, sometimes adding pieces through its setup callback. It then calls the
 * generators' button handlers and steps frames with Host.Frame before checking texts, money, time
 * scale and what is shown or hidden. The cargo and photo tests keep the generator and camera they
 * create in fields, so CargoCity or PhotoCity must run before those fields are read. Rewards and
 * times are checked against the ranges their formulas allow rather than exact values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : CityScene {

	CityMissionGenerator cargo;
	Photography camera;
	/// <summary>
	/// Filled by PhotoCity in index order; ActivePoints and the map test read it, so it holds
	/// objects only after PhotoCity has run.
	/// </summary>
	GameObject[] points = new GameObject[12];

	/// <summary>
	/// Builds one offer row with the three Text children the generator writes into: description,
	/// cargo type and reward.
	/// </summary>
	static UI_SetMissionInfoText Info(Transform root, int i){
		UI_SetMissionInfoText info = Scenes.Add<UI_SetMissionInfoText>("CargoInfo" + i, root);
		info.MissionInfo = Scenes.Add<Text>("Info", info.transform);
		info.CargoType = Scenes.Add<Text>("Type", info.transform);
		info.RewardAmount = Scenes.Add<Text>("Reward", info.transform);
		return info;
	}

	/// <summary>
	/// The tag sorts the site into the helipad or heavy-cargo group, and the heavy offer text names
	/// only the two HeavyCargoLoadingPlace sites; LocationName equals the object name so offer
	/// texts can be matched against it.
	/// </summary>
	static void Place(Transform root, string tag, Vector3 position, float difficulty, string name){
		LoadingPlace place = Scenes.Add<LoadingPlace>(name, root);
		place.tag = tag;
		place.transform.position = position;
		place.Difficulty = difficulty;
		place.LocationName = name;
	}

	/// <summary>
	/// Both pairs lie 300 units apart, the pads along x and the heavy sites along z, which the
	/// reward ranges in the second test rely on; fourteen copies of one prefab fill
	/// HeavyCargoPrefabs.
	/// </summary>
	void CargoCity(){
		City(root => {
			Place(root, "Helipad", Vector3.zero, 1, "North pad");
			Place(root, "Helipad", new Vector3(300, 0, 0), 2, "South pad");
			Place(root, "HeavyCargoLoadingPlace", new Vector3(0, 0, 100), 1.5f, "Docks");
			Place(root, "HeavyCargoLoadingPlace", new Vector3(0, 0, 400), 1, "Factory");
			cargo = Scenes.Add<CityMissionGenerator>("CargoMissions", root);
			cargo.MissionInfos = new UI_SetMissionInfoText[] { Info(root, 0), Info(root, 1), Info(root, 2) };
			cargo.ui_PointingArrow = root.FindChild("Arrow").GetComponent<UI_PointingArrow>();
			cargo.HeavyCargoPrefabs = new GameObject[14];
			for(int i=0;i<14;i++) cargo.HeavyCargoPrefabs[i] = Host.Prefab("HeavyCargo");
		});
	}

	[Fact]
	public void CargoOffersThreeDeliveriesAndAHeavyOneSpawnsItsCargo(){
		CargoCity();
		// Offer 0 is light and offer 2 heavy, and each row mirrors its offer, with the reward
		// written as the bare integer.
		Assert.Equal(CityMissionGenerator.CargoType.Light, cargo.AvailableCargo[0].cargoType);
		Assert.Equal(CityMissionGenerator.CargoType.Heavy, cargo.AvailableCargo[2].cargoType);
		CityMissionGenerator.Cargo heavy = cargo.AvailableCargo[2];
		Assert.Equal("Heavy", cargo.MissionInfos[2].CargoType.text);
		Assert.Equal("Light", cargo.MissionInfos[0].CargoType.text);
		Assert.Equal(heavy.Info, cargo.MissionInfos[2].MissionInfo.text);
		Assert.Matches("^Deliver .+ from (Docks|Factory) to the (Docks|Factory)$", heavy.Info);
		Assert.Equal(heavy.MoneyReward.ToString(), cargo.MissionInfos[2].RewardAmount.text);

		// Selecting the heavy offer starts the FlyToLoadArea stage, swaps the missions button for
		// the selected-mission and rope buttons, and spawns the cargo clone at its load site.
		cargo.BTN_SelectMission(2);
		Assert.Same(heavy, cargo.SelectedCargo);
		Assert.Equal(CityMissionGenerator.MissionStatus.FlyToLoadArea, cargo.missionStatus);
		Assert.False(menu.MissionsButton.activeSelf);
		Assert.True(menu.SelectedMissionButton.activeSelf && menu.ReleaseRopeButton.activeSelf);
		Assert.Equal("HeavyCargo(Clone)", cargo.HeavyCargo.name);
		Assert.Equal(heavy.LoadHere.position, cargo.HeavyCargo.transform.position);
		int money = menu.money;
		// Unloading adds the offer's reward to the existing balance, opens the reward panel and
		// stops time.
		cargo.UnloadCargo();
		Assert.Equal(money + heavy.MoneyReward, menu.money);
		Assert.True(menu.RewardPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CargoPlacesDifferAndRewardsFollowDistanceDifficultyAndPrestige(){
		CargoCity();
		for(int n=0;n<20;n++){
			cargo.GenerateMissionList();
			foreach(CityMissionGenerator.Cargo c in cargo.AvailableCargo){
				Assert.NotSame(c.LoadHere, c.UnloadHere);
				// Light offers use 2 and heavy offers 1.5, the larger difficulty of each pair, so
				// the centre is 300*2/15 = 40 or 300*1.5/15 = 30, and rewards must stay within 20%
				// of it: 32–48 or 24–36.
				float basis = c.cargoType == CityMissionGenerator.CargoType.Light ? 300 * 2 / 15f : 300 * 1.5f / 15f;
				Assert.InRange(c.MoneyReward, (int)(basis * 0.8f), (int)(basis * 1.2f));
			}
		}
		// After 2 is stored under this preference key, the first offer, a light one, is checked
		// around 80 instead of 40, so its reward must fall in 64–96.
		PlayerPrefs.SetInt("upgrade_0_4", 2);
		cargo.GenerateMissionList();
		Assert.InRange(cargo.AvailableCargo[0].MoneyReward, (int)(80 * 0.8f), (int)(80 * 1.2f));
	}

	[Fact]
	public void FireMissionRunsFromTheOfferToTheReward(){
		// City() with no callback is enough here, since the fire generator is reached through its
		// static instance right after the city is built.
		City();
		FireMissionGenerator fires = FireMissionGenerator.instance;
		// Before any selection offer 0 reads Weak and the timer and intensity bar are hidden.
		Assert.Equal("Weak", fires.MissionInfos[0].CargoType.text);
		Assert.False(fires.FireTimer.activeSelf || fires.FireIntensityBar.activeSelf);
		// Selecting activates the Fire0 clone at the chosen place's fire position, starts the
		// timer at that place's FireTime and aims the now visible arrow at the fire.
		fires.BTN_SelectMission(0);
		FireMissionGenerator.FirePlace place = fires.SelectedFirePlace;
		Assert.True(fires.SelectedFireSingle.gameObject.activeSelf);
		Assert.Equal("Fire0(Clone)", fires.SelectedFireSingle.name);
		Assert.Equal(place.fireSingle.transform.position, fires.SelectedFireSingle.transform.position);
		Assert.True(fires.FireTimer.activeSelf && fires.FireIntensityBar.activeSelf && menu.SelectedMissionButton.activeSelf);
		Assert.Equal(place.FireTime, fires.ui_Timer.timer);
		Assert.True(fires.ui_PointingArrow.meshRend.enabled);
		Assert.Same(fires.SelectedFireSingle.transform, fires.ui_PointingArrow.nearestTarget);

		// The panel is built inactive and activated only once its Text fields are set, so the
		// filling done on activation finds them; it shows the place's Info and the type in lower
		// case.
		UI_CurrentMission current = Inactive<UI_CurrentMission>("CurrentMission");
		current.missionInfo = current.gameObject.AddComponent<Text>();
		current.CargoType = Scenes.Add<Text>("Type", current.transform);
		current.Reward = Scenes.Add<Text>("Reward", current.transform);
		current.gameObject.SetActive(true);
		Assert.Equal(place.Info, current.missionInfo.text);
		Assert.Equal("weak", current.CargoType.text);

		int money = menu.money;
		// Winning hides the timer at once but delays the reward: the panel is still closed 145
		// frames later, and open with the reward paid after 10 more.
		menu.WinWithDelay();
		Assert.False(fires.FireTimer.activeSelf);
		Host.Frame(145);
		Assert.False(menu.RewardPanel.activeSelf);
		Host.Frame(10);
		Assert.True(menu.RewardPanel.activeSelf);
		Assert.Equal(money + place.MoneyReward, menu.money);
		// Until SetPause(false) is called the delayed log line does not appear, even after 200
		// frames; it is written within 101 frames of unpausing.
		Host.Frame(200);
		Assert.DoesNotContain("missiontrigger2", log.ToString());
		menu.SetPause(false);
		Host.Frame(101);
		Assert.Contains("GBNHZshow: missiontrigger2", log.ToString());

		// Closing the panel resets the mission to notTaken, hides the arrow and the
		// selected-mission button, and replaces the offer list with new places.
		menu.BTN_CloseWinPanel();
		Assert.Equal(FireMissionGenerator.MissionStatus.notTaken, fires.missionStatus);
		Assert.False(fires.ui_PointingArrow.meshRend.enabled || menu.SelectedMissionButton.activeSelf);
		Assert.True(menu.MissionsButton.activeSelf);
		Assert.NotSame(place, fires.AvailableFirePlaces[0]);
	}

	[Fact]
	public void FireOffersFollowTheirRules(){
		City();
		FireMissionGenerator fires = FireMissionGenerator.instance;
		foreach(FireMissionGenerator.FirePlace p in fires.AvailableFirePlaces){
			// FireTime is the distance to the helicopter capped at 120, plus a 48–72 part (60 ±
			// 20%) scaled by 1 + 0.3 × firePower; a fire 200 away with power 1 gives 120 + 62.4 to
			// 120 + 93.6.
			float dist = (p.fireSingle.transform.position - heli.transform.position).magnitude;
			float fixedPart = Mathf.Min(120, dist);
			Assert.InRange(p.FireTime, fixedPart + 48 * (1 + 0.3f * p.firePower), fixedPart + 72 * (1 + 0.3f * p.firePower));
			// The reward lies between 2.4 and 3.6 times FireTime, with one less allowed at the
			// bottom for integer truncation; Info states the time truncated to whole seconds.
			Assert.InRange(p.MoneyReward, (int)(p.FireTime * 2.4f) - 1, (int)(p.FireTime * 3.6f));
			Assert.Contains("for no more than " + (int)p.FireTime + " seconds", p.Info);
		}
		UI_SetMissionInfoText info = fires.MissionInfos[1];
		// 0.99 is still Weak while exactly 1 becomes Medium and 2 reads Heavy; GenerateText works
		// on a bare FirePlace that only has firePower set.
		foreach(var (power, text) in new[] { (0.99f, "Weak"), (1f, "Medium"), (2f, "Heavy") }){
			info.GenerateText(new FireMissionGenerator.FirePlace { firePower = power });
			Assert.Equal(text, info.CargoType.text);
		}
		// DeactivateWaterBeams switches off a beam object that was active.
		fires.waterBeams[0].gameObject.SetActive(true);
		fires.DeactivateWaterBeams();
		Assert.False(fires.waterBeams[0].gameObject.activeSelf);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndEndsTheMissionUnlessRevived(){
		City();
		FireMissionGenerator fires = FireMissionGenerator.instance;
		fires.BTN_SelectMission(1);
		// 125.7 shows as 02 and 05: the 125 whole seconds are 2 minutes and 5 seconds, and the
		// fraction is dropped.
		fires.ui_Timer.timer = 125.7f;
		Host.Frame();
		Assert.Equal("02", fires.ui_Timer.MinutesText.text);
		Assert.Equal("05", fires.ui_Timer.SecondsText.text);
		// Running out opens the out-of-time screen and stops time; a revive closes it and restarts
		// the timer at a quarter of the place's FireTime.
		fires.ui_Timer.timer = 0.01f;
		Host.Frame();
		Assert.True(menu.TimeDeadScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		menu.TimeADSRevive();
		Assert.False(menu.TimeDeadScreen.activeSelf);
		Assert.Equal(fires.SelectedFirePlace.FireTime / 4, fires.ui_Timer.timer);
		fires.ui_Timer.timer = 0.01f;
		Host.Frame();
		menu.SetPause(false);
		Host.Frame(16);
		// Four pieces after the split mean the out-of-time message was logged three times by the
		// end.
		Assert.Equal(4, log.ToString().Split("User Lose (out of time)").Length);
	}

	[Fact]
	public void ArrowTurnsTowardItsTarget(){
		City();
		UI_PointingArrow arrow = FireMissionGenerator.instance.ui_PointingArrow;
		// With no mission selected the arrow is hidden and has no target.
		Assert.False(arrow.meshRend.enabled);
		Assert.Null(arrow.nearestTarget);
		arrow.nearestTarget = Scenes.Obj("Target", null).transform;
		arrow.nearestTarget.position = new Vector3(100, 5, 0);
		heli.OnTheHelipad = true;
		Host.Frame(250);
		// The target lies along +x from the start, so after 250 frames the arrow's yaw is within
		// 89–90 degrees.
		Assert.InRange(arrow.transform.eulerAngles.y, 89, 90);
	}

	/// <summary>
	/// Points 0 and 1 sit 10 units apart near the origin and the other ten along z at 100 × index,
	/// from 200 to 1100; each gets the PhotoPoint tag and a collider for the trigger calls in
	/// Shoot. The map starts hidden, and Photography is added to the existing helicopter.
	/// </summary>
	void PhotoCity(){
		City(root => {
			for(int i=0;i<12;i++){
				points[i] = Scenes.Obj("PhotoPoint" + i, root);
				points[i].tag = "PhotoPoint";
				points[i].AddComponent<Collider>();
				points[i].transform.position = i < 2 ? new Vector3(i * 10, 5, 10) : new Vector3(0, 5, 100 * i);
			}
			Scenes.Add<PhotoMissionGenerator>("PhotoMissions", root).map = Scenes.Obj("Map", root, false);
			camera = root.FindChild("Helicopter").gameObject.AddComponent<Photography>();
			camera.PhotoCamera = Scenes.Obj("PhotoCamera", root, false);
			camera.CameraButton = Scenes.Add<Image>("CameraButton", root);
			camera.CameraButtonActive = new Sprite();
			camera.CameraButtonDisactive = new Sprite();
			camera.colorCorrectionCurves = Scenes.Add<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>("Effect", root);
			camera.PhotoRewardText = Scenes.Add<Text>("PhotoReward", root);
			camera.BatteryRecharged = Scenes.Obj("Battery", root, false);
		});
	}

	/// <summary>
	/// activeSelf ignores parents, so each point counts by its own flag.
	/// </summary>
	GameObject[] ActivePoints(){
		return System.Array.FindAll(points, p => p.activeSelf);
	}

	/// <summary>
	/// A null point skips the trigger call, so the shot uses whatever the camera already holds from
	/// an earlier OnTriggerEnter, as the first photo test does; the frame afterwards lets per-frame
	/// code run.
	/// </summary>
	void Shoot(GameObject point){
		if(point != null) camera.SendMessage("OnTriggerEnter", point.GetComponent<Collider>());
		camera.BTN_MakeSelfie();
		Host.Frame();
	}

	[Fact]
	public void GoodPhotoPaysRefuelsAndConsumesItsPoint(){
		PhotoCity();
		GameObject[] active = ActivePoints();
		// Setup leaves six of the twelve points active, with points 0 and 1 off, and opens the map
		// with time stopped.
		Assert.Equal(6, active.Length);
		Assert.False(points[0].activeSelf || points[1].activeSelf);
		Assert.True(PhotoMissionGenerator.instance.map.activeSelf);
		Assert.Equal(0, Time.timeScale);
		menu.SetPause(false);
		heli.OnTheHelipad = true;
		heli.Fuel = 10;
		// Entering a point's trigger switches the camera button to its active sprite.
		camera.SendMessage("OnTriggerEnter", active[0].GetComponent<Collider>());
		Assert.Same(camera.CameraButtonActive, camera.CameraButton.sprite);
		// The whole-unit distance is divided by four with integer division and clamped to 25–150;
		// for example 520.9 gives 520 / 4 = 130.
		int reward = Mathf.Clamp((int)(active[0].transform.position - heli.transform.position).magnitude / 4, 25, 150);
		Shoot(null);
		Assert.Equal(reward, menu.money);
		Assert.Equal("Reward: " + reward, camera.PhotoRewardText.text);
		// The shot also adds 35% of FuelMax to the fuel, consumes the point and shows the photo
		// camera, which is hidden again one frame later.
		Assert.Equal(10 + 0.35f * heli.FuelMax, heli.Fuel, 3);
		Assert.False(active[0].activeSelf);
		Assert.Equal(5, ActivePoints().Length);
		Assert.True(camera.PhotoCamera.activeSelf && camera.BatteryRecharged.activeSelf);
		Assert.False(camera.colorCorrectionCurves.enabled);
		Assert.Same(camera.CameraButtonDisactive, camera.CameraButton.sprite);
		Assert.Contains("GBNHZshow: missiontrigger1", log.ToString());
		Host.Frame();
		Assert.False(camera.PhotoCamera.activeSelf);
		PhotoMissionGenerator.instance.map.SetActive(false);
		// Closing the selfie brings the map back and stops time again.
		camera.BTN_CloseSelfie();
		Assert.True(PhotoMissionGenerator.instance.map.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PhotoRewardsAreClampedFuelIsCappedPointsRespawnAndBadShotsPayNothing(){
		PhotoCity();
		menu.SetPause(false);
		heli.OnTheHelipad = true;
		// Point 0 pays the 25 minimum, and a point 700 or more along z pays the 150 cap, taking
		// the balance to 175.
		Shoot(points[0]);
		Assert.Equal(25, menu.money);
		// Fuel one below FuelMax plus 35% ends at FuelMax, so refuelling is capped.
		heli.Fuel = heli.FuelMax - 1;
		GameObject far = System.Array.Find(ActivePoints(), p => p.transform.position.z >= 700);
		Shoot(far);
		Assert.Equal(175, menu.money);
		Assert.Equal(heli.FuelMax, heli.Fuel);
		// Consumed points are replaced, so five to eight remain active.
		Assert.InRange(ActivePoints().Length, 5, 8);

		Host.Frame();
		PhotoMissionGenerator.instance.map.SetActive(false);
		// A shot with no point in the trigger pays nothing, turns the colour effect on and shows
		// no reward text.
		Shoot(null);
		Assert.Equal(175, menu.money);
		Assert.True(camera.colorCorrectionCurves.enabled);
		Assert.DoesNotContain("Reward", camera.PhotoRewardText.text);
		// Closing this selfie after SetPause(true) leaves time at 1 and the map hidden, unlike
		// after a paid shot.
		menu.SetPause(true);
		camera.BTN_CloseSelfie();
		Assert.Equal(1, Time.timeScale);
		Assert.False(PhotoMissionGenerator.instance.map.activeSelf);
	}

	[Fact]
	public void MapPutsFlagsAtTheirPlaces(){
		PhotoCity();
		// Built inactive so its flag fields are set before activation; positions map to x*kx+dx
		// and z*ky+dy, so the helicopter at (100, 5, 40) lands at (60, 5), and its 30° yaw shows
		// as 330° (−30) on the flag.
		CanvasMap map = Inactive<CanvasMap>("CanvasMap");
		map.GreenFlag = heli.gameObject;
		map.GreenFlagPoint = (RectTransform)Scenes.Obj("Green", null, true, true).transform;
		map.RedFlagPoint = new RectTransform[8];
		for(int i=0;i<8;i++) map.RedFlagPoint[i] = (RectTransform)Scenes.Obj("Red" + i, null, true, true).transform;
		map.kx = 0.5f; map.dx = 10; map.ky = 0.25f; map.dy = -5;
		heli.transform.position = new Vector3(100, 5, 40);
		heli.transform.eulerAngles = new Vector3(0, 30, 0);
		map.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal(new Vector2(60, 5), map.GreenFlagPoint.anchoredPosition);
		Assert.Equal(330, map.GreenFlagPoint.eulerAngles.z, 2);
		GameObject[] active = ActivePoints();
		// Every active point sits at x 0, which gives map x 10; unused red flags, such as slot 7
		// of the 8, are parked at (−9999, −9999).
		for(int i=0;i<6;i++) Assert.Equal(new Vector2(10, active[i].transform.position.z * 0.25f - 5), map.RedFlagPoint[i].anchoredPosition);
		Assert.Equal(new Vector2(-9999, -9999), map.RedFlagPoint[7].anchoredPosition);
	}
}
