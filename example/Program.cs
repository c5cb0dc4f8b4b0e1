using Console = System.Console;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host: builds the scene the scripts ask for, touches and presses what a player would,
/// and prints what the scripts produced.
/// </summary>
public static class Program {

	public static int Main(string[] args){
		Host.Reset();
		if(args.Length > 0 && args[0] == "farm"){ Farm(); return 0; }
		if(args.Length > 0 && args[0] == "city"){ City(); return 0; }
		Console.WriteLine("usage: dotnet run --project example -- farm|city");
		return 1;
	}

	/// <summary>Builds the scene the scripts asked for (0 at the start) in place of the current one.</summary>
	static void Load(System.Func<int, GameObject> scene){
		int index = Host.askedScene < 0 ? 0 : Host.askedScene;
		Host.ClearScene();
		scene(index).SetActive(true);
		Host.Frame();
	}

	static void Farm(){
		Load(Scenes.Farm);
		Object.FindObjectOfType<gMenu>().LoadLevels();
		Load(Scenes.Farm);
		Object.FindObjectOfType<gLevels>().LoadGame(1);
		Load(Scenes.Farm);
		gGame game = Object.FindObjectOfType<gGame>();
		game.SetPause(false);
		// Press the right pedal and hold it.
		Input.touches = new Touch[] { new Touch { fingerId = 1, position = new Vector2(400, 100), phase = TouchPhase.Began } };
		Host.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Host.Frame(5);
		// The tractor drives over each crop.
		Collider tractor = GameObject.Find("car1").GetComponent<Collider>();
		foreach(GameObject crop in GameObject.FindGameObjectsWithTag("Uroz")){
			crop.SendMessage("OnTriggerEnter", tractor);
			Host.Frame(5);
		}
		for(int i=0; i<300 && !game.screenWin.activeSelf; i++) Host.Frame();
		Console.WriteLine("Level won: " + game.screenWin.activeSelf);
		Console.WriteLine(game.textScore.GetComponent<Text>().text);
		Console.WriteLine("Stars: " + PlayerPrefs.GetInt("lvl1"));
		Console.WriteLine("Saved progress: level " + PlayerPrefs.GetInt("pclevel") + ", passed " + PlayerPrefs.GetInt("pelevel"));
	}

	static void City(){
		Load(i => Scenes.City());
		MenuManagerCity menu = MenuManagerCity.instance;
		// The shop's debug key gives money.
		Input.keys.Add(KeyCode.P);
		Host.Frame();
		Input.keys.Clear();
		Console.WriteLine("Money: " + menu.money);
		menu.BTN_BuyUpgrade(2);
		Console.WriteLine("Fuel upgrade bought, level " + PlayerPrefs.GetInt("upgrade_0_2") + ", money " + menu.money);
		FireMissionGenerator fires = FireMissionGenerator.instance;
		fires.BTN_SelectMission(0);
		Console.WriteLine("Mission: " + fires.SelectedFirePlace.Info);
		Input.axes["Vertical"] = 1;
		Input.axes["Vertical2"] = 1;
		Host.Frame(150);
		Console.WriteLine("Flying at " + menu.chopperControls.transform.position + ", fuel " + (int)menu.chopperControls.Fuel);
		int before = menu.money;
		menu.WinWithDelay();
		for(int i=0; i<200 && !menu.RewardPanel.activeSelf; i++) Host.Frame();
		Console.WriteLine("Money before the reward: " + before + ", after: " + menu.money);
	}
}
