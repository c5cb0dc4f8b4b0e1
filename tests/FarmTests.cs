/*
 * Drives the farm scenes: Scenes.Farm(0) is the menu, 1 the level select and 2 the game, where
 * gGame runs a level chosen by the saved pclevel. Progress lives in PlayerPrefs: pelevel for the
 * furthest level reached and lvl<N> for the stars of level N. The car is steered through
 * Input.touches: a touch at x = 400 works the right pedal, one at x = 150 the left pedal and one
 * at x = 1700 the wheel. Host.Frame with a second argument steps frames of that many seconds, for
 * the timed levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FarmTests : EngineTest {

	/// <summary>Loads the game scene at the given saved level; a level prefab may replace that level.</summary>
	static gGame StartGame(int level, GameObject levelPrefab = null){
		Host.ClearScene();
		PlayerPrefs.SetInt("pclevel", level);
		GameObject scene = Scenes.Farm(2);
		gGame game = scene.transform.FindChild("Camera").GetComponent<gGame>();
		if(levelPrefab != null){
			game.level = new GameObject[6];
			game.level[level - 1] = levelPrefab;
		}
		scene.SetActive(true);
		Host.Frame(2);
		return game;
	}

	/// <summary>
	/// The touch begins in one frame and stays still for three, as a held finger does.
	/// </summary>
	static void HoldRightPedal(){
		TouchAt(400, 100, TouchPhase.Began);
		Host.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Host.Frame(3);
	}

	static string Score(gGame game){
		return game.textScore.GetComponent<Text>().text;
	}

	/// <summary>
	/// Runs level 4 on an empty field, unpaused, with one bot car named car1. A waypoint, if one is
	/// given, is an object named p0.
	/// </summary>
	static CarController Bot(Vector3? waypoint){
		StartGame(4, Host.Prefab("EmptyField")).SetPause(false);
		CarController bot = Scenes.Car("car1", null, true).GetComponent<CarController>();
		if(waypoint != null) Scenes.Obj("p0", null).transform.position = waypoint.Value;
		Host.Frame(2);
		return bot;
	}

	[Fact]
	public void MenuAsksForTheLevelSelectOrToQuit(){
		Scenes.Farm(0).SetActive(true);
		gMenu menu = Object.FindObjectOfType<gMenu>();
		menu.LoadLevels();
		Assert.Equal(1, Host.askedScene);
		menu.AppQuit();
		Assert.True(Host.quitAsked);
	}

	/// <summary>
	/// With pelevel 2, levels 1 to 3 are open, with 3 stars, 1 star and none yet. Level 4 shows
	/// star[4] and the blocked sprite, hides its number and refuses to load. Level 3 saves pclevel
	/// 3, asks for scene 2 and shows the loading screen.
	/// </summary>
	[Fact]
	public void LevelSelectShowsProgressAndOpensOnlyUpToTheNextLevel(){
		PlayerPrefs.SetInt("pelevel", 2);
		PlayerPrefs.SetInt("lvl1", 3);
		PlayerPrefs.SetInt("lvl2", 1);
		Scenes.Farm(1).SetActive(true);
		Host.Frame();
		gLevels levels = Object.FindObjectOfType<gLevels>();
		Sprite Star(int i){ return levels.btn[i].transform.FindChild("Image").GetComponent<Image>().sprite; }
		Assert.Same(levels.star[3], Star(0));
		Assert.Same(levels.star[1], Star(1));
		Assert.Same(levels.star[0], Star(2));
		Assert.Same(levels.star[4], Star(3));
		Assert.Same(levels.blocked, levels.btn[3].GetComponent<Image>().sprite);
		Assert.False(levels.btn[3].transform.FindChild("Image/num").gameObject.activeSelf);
		Assert.True(levels.btn[2].transform.FindChild("Image/num").gameObject.activeSelf);

		levels.LoadGame(4);
		Assert.Equal(-1, Host.askedScene);
		Assert.False(levels.load.activeSelf);
		levels.LoadGame(3);
		Assert.Equal(2, Host.askedScene);
		Assert.Equal(3, PlayerPrefs.GetInt("pclevel"));
		Assert.True(levels.load.activeSelf);
	}

	[Fact]
	public void LevelStartsPausedBehindItsTutorialWithGoalAndTimer(){
		// The level 6 prefab is cloned into the scene, with a goal of 250, the tutorial text
		// tutStr[5], and time stopped. Five frames after unpausing, the timer has started counting
		// down and reads 239 and some seconds.
		gGame game = StartGame(6, Host.Prefab("Level6"));
		Assert.NotNull(GameObject.Find("Level6(Clone)"));
		Assert.Equal("Score: 0/250", Score(game));
		Assert.True(game.textTime.activeSelf);
		Assert.Equal("LEVEL 6", game.screenTut.transform.FindChild("Title").GetComponent<Text>().text);
		Assert.Equal(game.tutStr[5], game.screenTut.transform.FindChild("TxtSh").GetComponent<Text>().text);
		Assert.Equal(0, Time.timeScale);

		game.SetPause(false);
		Host.Frame(5);
		Assert.Equal(1, Time.timeScale);
		Assert.StartsWith("Time: 239:", game.textTime.GetComponent<Text>().text);
		game.AddScore(7);
		Assert.Equal("Score: 7/250", Score(game));
	}

	[Fact]
	public void ScoreLevelIsWonAtItsGoal(){
		gGame game = StartGame(2);
		Assert.Equal("Score: 0/185", Score(game));
		game.SetPause(false);
		game.AddScore(184);
		Host.Frame(30);
		Assert.False(game.screenWin.activeSelf);
		game.AddScore(1);
		Host.Frame(30);
		Assert.True(game.screenWin.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("pelevel"));
	}

	[Fact]
	public void Level3IsLostWhenTheBotReachesPoint32(){
		gGame game = StartGame(3, Scenes.FarmLevel1());
		game.SetPause(false);
		GameObject.Find("car1").GetComponent<CarController>().botPoint = 32;
		Host.Frame(30);
		Assert.True(game.screenLose.activeSelf);
		Assert.False(game.screenGame.activeSelf);
		Assert.True(game.isPaused());
	}

	[Fact]
	public void Level6IsWonAtItsGoalInTimeAndLostWhenTimeRunsOut(){
		// Thirty frames of 8.1 s are 243 s, which runs out level 6's time without the goal.
		gGame game = StartGame(6);
		game.SetPause(false);
		game.AddScore(250);
		Host.Frame(30);
		Assert.True(game.screenWin.activeSelf);

		game = StartGame(6);
		game.SetPause(false);
		Host.Frame(30, 8.1f);
		Assert.True(game.screenLose.activeSelf);
		Assert.False(game.screenWin.activeSelf);
	}

	/// <summary>
	/// Level 4 on an empty field ends in a win, and the stars depend on the seconds left. Each case
	/// steps 300 - secondsLeft - 0.5 seconds, leaving secondsLeft + 0.5: 101.5 seconds give 3
	/// stars, 71.5 give 2, 51.5 give 1 and 50.5 give none.
	/// </summary>
	[Theory]
	[InlineData(101, 3)]
	[InlineData(71, 2)]
	[InlineData(51, 1)]
	[InlineData(50, 0)]
	public void StarsComeFromTheSecondsLeft(int secondsLeft, int stars){
		gGame game = StartGame(4, Host.Prefab("EmptyField"));
		game.SetPause(false);
		Host.Frame(30, (300 - secondsLeft - 0.5f) / 30);
		Assert.True(game.screenWin.activeSelf);
		Assert.Equal(stars, PlayerPrefs.GetInt("lvl4"));
		Assert.Same(game.stars[stars], game.screenWin.transform.FindChild("stars").GetComponent<Image>().sprite);
	}

	[Fact]
	public void SavedStarsAndProgressOnlyRise(){
		PlayerPrefs.SetInt("lvl1", 3);
		PlayerPrefs.SetInt("pelevel", 4);
		gGame game = StartGame(1, Host.Prefab("EmptyField"));
		game.SetPause(false);
		Host.Frame(30, 9);
		Assert.Same(game.stars[0], game.screenWin.transform.FindChild("stars").GetComponent<Image>().sprite);
		Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
		Assert.Equal(4, PlayerPrefs.GetInt("pelevel"));
	}

	[Fact]
	public void EndScreensLeadToTheMenuOrTheSameLevelUnpaused(){
		gGame game = StartGame(1);
		game.LoadMenu();
		Assert.Equal(1, Host.askedScene);
		Assert.False(game.isPaused());
		game.SetPause(true);
		game.ReloadLevel();
		Assert.Equal(2, Host.askedScene);
		Assert.Equal(1, Time.timeScale);
		game.SetPause(true);
		game.LoadLevelsMenu();
		Assert.Equal(1, Host.askedScene);
		Assert.False(game.isPaused());
	}

	[Fact]
	public void PlayerCarDrivesByPedalsGearAndWheel(){
		gGame game = StartGame(1);
		game.SetPause(false);
		CarController car = GameObject.Find("car1").GetComponent<CarController>();
		// Right pedal and wheel held together, the wheel turned half way.
		game.GetComponent<WheelControl>().Angle = 45;
		Input.touches = new Touch[] {
			new Touch { fingerId = 1, position = new Vector2(400, 100), phase = TouchPhase.Began },
			new Touch { fingerId = 2, position = new Vector2(1700, 100), phase = TouchPhase.Began } };
		Host.Frame();
		Input.touches[0].phase = Input.touches[1].phase = TouchPhase.Stationary;
		Host.Frame(3);
		Assert.Equal(25, car.WColBack[0].motorTorque);
		Assert.Equal(0, car.WColBack[1].brakeTorque);
		Assert.Equal(15, car.WColForward[1].steerAngle, 3);
		Assert.Equal(1, car.motor);

		// In reverse, the torque becomes -25 and motor -1.
		game.GetComponent<Transmission>().moveUp = false;
		Host.Frame(2);
		Assert.Equal(-25, car.WColBack[1].motorTorque);
		Assert.Equal(-1, car.motor);

		// At 120 rpm a wheel turns 720 degrees a second, and 14.4 degrees matches one frame of
		// 0.02 s.
		car.WColBack[0].rpm = 120;
		Host.Frame();
		Assert.Equal(14.4f, car.wheelsB[0].localEulerAngles.x, 2);
	}

	[Fact]
	public void LeftPedalBrakesReleaseCoastsAndSpeedIsHeld(){
		gGame game = StartGame(1);
		game.SetPause(false);
		CarController car = GameObject.Find("car1").GetComponent<CarController>();
		HoldRightPedal();
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 11);
		Host.Frame();
		Assert.Equal(25, car.WColBack[0].brakeTorque);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Frame();
		Input.touches[0].phase = TouchPhase.Ended;
		Host.Frame();
		Input.touches = new Touch[0];
		Host.Frame(3);
		Assert.Equal(25 * 0.95f * 0.95f, car.WColBack[0].motorTorque, 3);

		TouchAt(150, 100, TouchPhase.Began);
		Host.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Host.Frame(3);
		Assert.Equal(50, car.WColBack[0].brakeTorque);
		Assert.Equal(0, car.motor);
		Input.touches = new Touch[0];
		Host.Frame(3);
		Assert.Equal(0, car.WColBack[0].brakeTorque);
	}

	[Fact]
	public void BotSteersFullLockTowardAWaypointOnItsRight(){
		CarController bot = Bot(new Vector3(10, 0, 10));
		Assert.Equal(30, bot.WColForward[0].steerAngle, 3);
		Assert.Equal(0.5f * 25, bot.WColBack[0].motorTorque, 3);
		Assert.Equal(new Vector3(10, 0, 10), bot.botPT);
	}

	[Fact]
	public void BotChoosesItsSideAndThrottleAndDrivesStraightWithoutAWaypoint(){
		CarController bot = Bot(new Vector3(-10, 0, 10));
		Assert.Equal(-30, bot.WColForward[0].steerAngle, 3);

		bot = Bot(new Vector3(1, 0, 10));
		Assert.Equal(30 * Mathf.Acos(10 / System.MathF.Sqrt(101)) * Mathf.Rad2Deg / 45, bot.WColForward[0].steerAngle, 2);
		Assert.Equal(0.7f * 25, bot.WColBack[0].motorTorque, 3);

		bot = Bot(null);
		Assert.Equal(0, bot.WColForward[0].steerAngle);
		Assert.Equal(0.3f * 25, bot.WColBack[0].motorTorque, 3);
	}

	[Fact]
	public void PointsMoveTheBotOnOnlyInOrder(){
		CarController bot = Bot(null);
		Collider player = Scenes.Obj("Player", null).AddComponent<Collider>();
		player.tag = "Player";
		gPoint[] points = new gPoint[3];
		for(int i=1;i<3;i++){
			GameObject p = Scenes.Obj("p" + i, null);
			p.transform.position = new Vector3(i, 0, 0);
			points[i] = p.AddComponent<gPoint>();
			points[i].id = i;
		}
		Host.Frame();
		points[2].SendMessage("OnTriggerEnter", player);
		Assert.Equal(0, bot.botPoint);
		points[1].SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, bot.botPoint);
		Assert.Equal(new Vector3(1, 0, 0), bot.botPT);
		points[2].SendMessage("OnTriggerEnter", player);
		Assert.Equal(2, bot.botPoint);
	}

	[Fact]
	public void BotDropsGrainEveryFifthStep(){
		CarController bot = Bot(null);
		bot.zerno = Host.Prefab("Zerno");
		bot.zerno.AddComponent<Zerno>();
		bot.time_zerno = 20;
		Host.Frame(25);
		Assert.Equal(4, Object.FindObjectsOfType<Zerno>().Length);
	}

	[Fact]
	public void HarvestScoresCropsFieldsAndGrainWhileDrivingForward(){
		gGame game = StartGame(2, Scenes.FarmLevel1());
		game.SetPause(false);
		HoldRightPedal();
		Collider car = GameObject.Find("car1").GetComponent<Collider>();
		GameObject.Find("Crop0").SendMessage("OnTriggerEnter", car);
		Assert.Equal(100, car.GetComponent<CarController>().time_zerno);

		Zemla field = Scenes.Obj("Field", null).AddComponent<Zemla>();
		MeshRenderer mesh = field.gameObject.AddComponent<MeshRenderer>();
		mesh.enabled = false;
		field.SendMessage("OnTriggerEnter", car);
		field.SendMessage("OnTriggerEnter", car);
		Assert.True(mesh.enabled);

		Zerno grain = Scenes.Obj("Grain", null).AddComponent<Zerno>();
		grain.score = 5;
		Host.Frame(50);
		Assert.Equal(-1.5f, grain.transform.position.y, 1);
		Collider bin = Scenes.Obj("Bin", null).AddComponent<Collider>();
		bin.tag = "ZernoM";
		grain.SendMessage("OnTriggerEnter", bin);
		Host.Frame();
		Assert.Equal("Score: 16/185", Score(game));
		Assert.Null(GameObject.Find("Crop0"));
		Assert.False(grain);
	}

	[Fact]
	public void HarvestDoesNotScoreBackwardsOrOnLevel3AndGrainIsLostOnOtherThings(){
		gGame game = StartGame(2, Scenes.FarmLevel1());
		game.SetPause(false);
		game.GetComponent<Transmission>().moveUp = false;
		HoldRightPedal();
		Collider car = GameObject.Find("car1").GetComponent<Collider>();
		GameObject.Find("Crop0").SendMessage("OnTriggerEnter", car);
		Zemla field = Scenes.Obj("Field", null).AddComponent<Zemla>();
		field.SendMessage("OnTriggerEnter", car);
		Host.Frame();
		Assert.Equal("Score: 0/185", Score(game));
		Assert.Null(GameObject.Find("Crop0"));

		game = StartGame(3, Scenes.FarmLevel1());
		game.SetPause(false);
		HoldRightPedal();
		GameObject.Find("Crop1").SendMessage("OnTriggerEnter", GameObject.Find("car1").GetComponent<Collider>());
		Assert.Equal("Score: 0/200", Score(game));

		Zerno grain = Scenes.Obj("Grain", null).AddComponent<Zerno>();
		Collider other = Scenes.Obj("Other", null).AddComponent<Collider>();
		other.tag = "Zerno";
		grain.SendMessage("OnTriggerEnter", other);
		Host.Frame();
		Assert.True(grain);
		other.tag = "Untagged";
		grain.SendMessage("OnTriggerEnter", other);
		Host.Frame();
		Assert.False(grain);
	}
}
