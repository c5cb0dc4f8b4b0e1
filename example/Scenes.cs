/*
 * Builds the object trees that stand in for scene files and wires each script's fields to the
 * objects the scripts work with. Farm picks one of three trees by index, while City always builds
 * the same one. Obj and Add parent every new object under an inactive root, so no Awake, OnEnable
 * or Start runs until the caller activates that root. FarmLevel1 hangs its tractor and crops under
 * a Host.Prefab root, so they stay outside the scene, unwoken and unfound, until they are copied
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes that the scripts expect, with the objects and fields a scene file
/// would hold. Each builder returns the scene's root still inactive, so a caller may add to it before
/// SetActive(true) wakes everything, as loading a scene does.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The object is parented before SetActive. Under an inactive root, true wakes nothing yet, and
	/// false keeps the object asleep even after the root is activated. Zeroing localPosition puts
	/// each child at its parent's origin until a caller moves it.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, bool active = true, bool rect = false){
		GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The component is added after Obj has parented its object. Under an inactive root or a prefab
	/// it is therefore not woken; under an active scene parent, AddComponent would run Awake and
	/// OnEnable at once.
	/// </summary>
	public static T Add<T>(string name, Transform parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Gives n distinct Sprite objects, so Sprites(4) yields sprite0 to sprite3.
	/// </summary>
	static Sprite[] Sprites(int n){
		Sprite[] s = new Sprite[n];
		for(int i=0;i<n;i++){ s[i] = new Sprite(); s[i].name = "sprite" + i; }
		return s;
	}

	/// <summary>
	/// The root is made inactive before anything is attached, so the caller's later SetActive(true)
	/// lets Host.Activate wake the whole tree in one pass.
	/// </summary>
	static GameObject Root(){
		GameObject root = new GameObject("Scene");
		root.SetActive(false);
		return root;
	}

	/// <summary>The tractor game: 0 the menu, 1 the level select, 2 the game with level 1.</summary>
	public static GameObject Farm(int index){
		GameObject root = Root();
		Transform r = root.transform;
		if(index == 0){
			Add<gMenu>("Menu", r);
		}else if(index == 1){
			gLevels levels = Add<gLevels>("Levels", r);
			levels.blocked = new Sprite();
			levels.star = Sprites(5);
			levels.load = Obj("Loading", r, false);
			levels.btn = new GameObject[6];
			for(int i=0;i<6;i++){
				levels.btn[i] = Add<Image>("Level" + (i + 1), r).gameObject;
				GameObject img = Add<Image>("Image", levels.btn[i].transform).gameObject;
				Obj("num", img.transform);
			}
		}else{
			// Every index other than 0 and 1 reaches this branch.
			Add<TouchController>("TouchController", r);
			GameObject cam = Obj("Camera", r);
			// gGame and the four control scripts share the Camera object, so a GetComponent call
			// from any of them finds the others.
			gGame game = cam.AddComponent<gGame>();
			PedalLeft pl = cam.AddComponent<PedalLeft>();
			pl.ButtonSize = 0.2f; pl.OffSet = 0.05f;
			PedalRight pr = cam.AddComponent<PedalRight>();
			pr.ButtonSize = 0.2f; pr.OffSet = 0.3f;
			Transmission tr = cam.AddComponent<Transmission>();
			tr.ButtonSize = 0.1f; tr.OffSet = 0.5f;
			WheelControl wh = cam.AddComponent<WheelControl>();
			wh.maxAngle = 90; wh.wheelSize = 0.3f;
			game.stars = Sprites(4);
			game.tutStr = new string[] {"Harvest the whole field", "Score 185", "Score 200 before the bot", "Harvest the whole field", "Score 125", "Score 250 in time"};
			game.screenGame = Obj("ScreenGame", r);
			// Pause, win and lose start hidden, while the game and tutorial screens start shown;
			// Program polls screenWin.activeSelf to tell that the level was won.
			game.screenPause = Obj("ScreenPause", r, false);
			game.screenWin = Obj("ScreenWin", r, false);
			Add<Image>("stars", game.screenWin.transform);
			game.screenLose = Obj("ScreenLose", r, false);
			game.screenTut = Obj("ScreenTut", r);
			foreach(string t in new string[] {"Title", "TitleSh", "Txt", "TxtSh"}){
				Add<Text>(t, game.screenTut.transform);
			}
			game.textScore = Add<Text>("Score", r).gameObject;
			game.textTime = Add<Text>("Time", r).gameObject;
			game.textTime.SetActive(false);
			// level holds the uncopied prefab root from FarmLevel1, which stays outside the scene.
			game.level = new GameObject[] { FarmLevel1() };
		}
		return root;
	}

	/// <summary>Level 1: the player's tractor "car1" and three crops to harvest.</summary>
	public static GameObject FarmLevel1(){
		// Host.Instantiate copies the tags and child names unchanged and appends (Clone) only to
		// the root, so a copy's tractor is still found as car1.
		GameObject level = Host.Prefab("Level1");
		Car("car1", level.transform, false).tag = "Player";
		for(int i=0;i<3;i++){
			// Each crop is tagged Uroz with score 10, and crops are spaced 5 apart on x at z 20:
			// Crop0 at (0,0,20), Crop1 at (5,0,20) and Crop2 at (10,0,20).
			gFarmUroz crop = Add<gFarmUroz>("Crop" + i, level.transform);
			crop.tag = "Uroz";
			crop.score = 10;
			crop.gameObject.AddComponent<Collider>();
			crop.transform.position = new Vector3(i * 5, 0, 20);
		}
		return level;
	}

	/// <summary>A tractor with a rigidbody, a collider, two front and two back wheels.</summary>
	public static GameObject Car(string name, Transform parent, bool bot){
		// Every part is a child of the car, so a copy of the level copies them too, and
		// Host.Instantiate remaps these fields, arrays included, to the copied parts.
		GameObject car = Obj(name, parent);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		CarController cc = car.AddComponent<CarController>();
		cc.isBot = bot;
		cc.velSpeed = 10;
		cc.COM = Obj("COM", car.transform).transform;
		cc.ff = Obj("ff", car.transform);
		cc.zernoPoint = Obj("ZernoPoint", car.transform).transform;
		cc.WColForward = new WheelCollider[2]; cc.WColBack = new WheelCollider[2];
		cc.wheelsF = new Transform[2]; cc.wheelsB = new Transform[2];
		for(int i=0;i<2;i++){
			cc.WColForward[i] = Add<WheelCollider>("ColF" + i, car.transform);
			cc.WColBack[i] = Add<WheelCollider>("ColB" + i, car.transform);
			cc.wheelsF[i] = Obj("WheelF" + i, car.transform).transform;
			cc.wheelsB[i] = Obj("WheelB" + i, car.transform).transform;
		}
		return car;
	}

	/// <summary>
	/// Appends the index to each name: Images("Bar", r, 4) gives Bar0 to Bar3.
	/// </summary>
	static Image[] Images(string name, Transform parent, int n){
		Image[] images = new Image[n];
		for(int i=0;i<n;i++) images[i] = Add<Image>(name + i, parent);
		return images;
	}

	/// <summary>
	/// Unlike Images, these objects start inactive: Objs("Model", r, 3) gives hidden Model0 to
	/// Model2.
	/// </summary>
	static GameObject[] Objs(string name, Transform parent, int n){
		GameObject[] objs = new GameObject[n];
		for(int i=0;i<n;i++) objs[i] = Obj(name + i, parent, false);
		return objs;
	}

	/// <summary>The helicopter city: the helicopter with its camera pivot, the shop and menus, and three fire places.</summary>
	public static GameObject City(){
		GameObject root = Root();
		Transform r = root.transform;
		GameObject heli = Obj("Helicopter", r);
		heli.tag = "Player";
		heli.transform.position = new Vector3(0, 5, 0);
		heli.AddComponent<Rigidbody>();
		heli.AddComponent<Collider>();
		ChopperControls cc = heli.AddComponent<ChopperControls>();
		// One AudioSource serves both fields, because MenuManagerCity.HelicopterSound is set to
		// this same component below.
		cc.RotorSound = heli.AddComponent<AudioSource>();
		cc.LowOnFuelWarning = Obj("LowOnFuelWarning", r, false);
		cc.SpeedText = Add<Text>("Speed", r);
		// The same helicopter object is tagged Player and handed to GameManager, so both ways of
		// finding the player reach it.
		Add<GameManager>("GameManager", r).Player = heli;

		// The pivot follows the helicopter's transform, and the chopper's QuaternionsParent and
		// both limit objects hang under it, turned +20 and -20 degrees about x.
		ZeroRotation zr = Add<ZeroRotation>("CameraPivot", r);
		zr.Player = heli.transform;
		cc.QuaternionsParent = zr.transform;
		cc.ForwardLimit = Obj("ForwardLimit", zr.transform);
		cc.ForwardLimit.transform.localEulerAngles = new Vector3(20, 0, 0);
		cc.BackLimit = Obj("BackLimit", zr.transform);
		cc.BackLimit.transform.localEulerAngles = new Vector3(-20, 0, 0);

		// Every field is set while the root is still inactive, so MenuManagerCity's Awake and
		// OnEnable already see them filled.
		MenuManagerCity m = Add<MenuManagerCity>("MenuManager", r);
		m.chopperControls = cc;
		m.zeroRotation = zr;
		m.moneyText = new Text[] { Add<Text>("Money", r) };
		m.HelicopterModels = Objs("Model", r, 3);
		m.BuyButton = Obj("BuyButton", r);
		m.HelicopterCostText = Add<Text>("HelicopterCost", r);
		// These four-entry arrays are indexed 0 to 3, and Program buys the upgrade at index 2.
		m.Bars = Images("Bar", r, 4);
		m.BarsMaxAvailable = Images("BarMax", r, 4);
		m.UpgradeButtons = Objs("UpgradeButton", r, 4);
		m.UpgradeCostTexts = new Text[4];
		for(int i=0;i<4;i++) m.UpgradeCostTexts[i] = Add<Text>("UpgradeCost" + i, r);
		m.NextHelicopterButton = Obj("Next", r);
		m.PreviousHelicopterButton = Obj("Previous", r);
		m.ButtonNestScreenFromShop = Obj("NextScreen", r);
		m.MissionsButton = Obj("MissionsButton", r);
		// The context buttons and end screens start hidden, and Program waits on
		// RewardPanel.activeSelf to see the reward paid.
		m.SelectedMissionButton = Obj("SelectedMissionButton", r, false);
		m.ReleaseRopeButton = Obj("ReleaseRopeButton", r, false);
		m.LoadCargoButton = Obj("LoadCargoButton", r, false);
		m.UnloadCargoButton = Obj("UnloadCargoButton", r, false);
		m.EnterBaseButton = Obj("EnterBaseButton", r, false);
		m.FuelAndRepairButton = Obj("FuelAndRepairButton", r, false);
		m.FuelButton = Obj("FuelButton", r, false);
		m.RewardPanel = Obj("RewardPanel", r, false);
		m.DeadScreen = Obj("DeadScreen", r, false);
		m.CollisionDeadScreen = Obj("CollisionDeadScreen", r, false);
		m.TimeDeadScreen = Obj("TimeDeadScreen", r, false);
		m.Damaged = Obj("Damaged", r, false);
		m.HelicopterSound = cc.RotorSound;
		m.Music = Add<AudioSource>("Music", r);

		FireMissionGenerator f = Add<FireMissionGenerator>("FireMissions", r);
		f.PossibleFireSingles = new FireSingle[3];
		for(int i=0;i<3;i++){
			f.PossibleFireSingles[i] = Add<FireSingle>("Fire" + i, r);
			// Powers come out as 0.5, 1.5 and 2.5, which fall below 1, between 1 and 2, and at 2
			// or above in FireSingle's bands. The places are named Block 1 to 3 and stand at x
			// 100, 200 and 300.
			f.PossibleFireSingles[i].power = 0.5f + i;
			f.PossibleFireSingles[i].PlaceName = "Block " + (i + 1);
			f.PossibleFireSingles[i].transform.position = new Vector3(100 * (i + 1), 0, 50);
			f.PossibleFireSingles[i].gameObject.SetActive(false);
		}
		f.MissionInfos = new UI_SetMissionInfoText[3];
		for(int i=0;i<3;i++){
			f.MissionInfos[i] = Add<UI_SetMissionInfoText>("MissionInfo" + i, r);
			// The Text sits on the info object itself, while CargoType and RewardAmount are its
			// children.
			f.MissionInfos[i].MissionInfo = f.MissionInfos[i].gameObject.AddComponent<Text>();
			f.MissionInfos[i].CargoType = Add<Text>("Type", f.MissionInfos[i].transform);
			f.MissionInfos[i].RewardAmount = Add<Text>("Reward", f.MissionInfos[i].transform);
		}
		f.ui_PointingArrow = Add<UI_PointingArrow>("Arrow", r);
		f.ui_PointingArrow.meshRend = f.ui_PointingArrow.gameObject.AddComponent<MeshRenderer>();
		f.FireIntensityBar = Obj("FireIntensityBar", r);
		f.FireBar = Add<Image>("FireBar", f.FireIntensityBar.transform);
		f.FireTimer = Obj("FireTimer", r);
		f.ui_Timer = f.FireTimer.AddComponent<UI_Timer>();
		f.ui_Timer.MinutesText = Add<Text>("Minutes", f.FireTimer.transform);
		f.ui_Timer.SecondsText = Add<Text>("Seconds", f.FireTimer.transform);
		// The beam is parented to the helicopter rather than to the root.
		f.waterBeams = new WaterBeam[] { Add<WaterBeam>("WaterBeam", heli.transform) };
		// A scene holds this serializable field as an empty place until a mission is taken.
		f.SelectedFirePlace = new FireMissionGenerator.FirePlace();
		return root;
	}
}
