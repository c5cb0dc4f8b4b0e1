using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FarmTests : EngineTest {

	/// <summary>Loads the game scene at the given saved level; a level prefab may replace that level.</summary>
	static gGame StartGame(int level, GameObject levelPrefab = null){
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

	static void HoldRightPedal(){
		TouchAt(400, 100, TouchPhase.Began);
		Host.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Host.Frame(3);
	}

	[Fact]
	public void Level1IsWonWhenTheCropsAreHarvestedDrivingForward(){
		gGame game = StartGame(1);
		game.SetPause(false);
		HoldRightPedal();
		Collider car = GameObject.Find("car1").GetComponent<Collider>();
		foreach(GameObject crop in GameObject.FindGameObjectsWithTag("Uroz")){
			crop.SendMessage("OnTriggerEnter", car);
		}
		Host.Frame(30);
		Assert.True(game.screenWin.activeSelf);
		Assert.Equal("Score: 30", game.textScore.GetComponent<Text>().text);
		Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
		Assert.Equal(1, PlayerPrefs.GetInt("pelevel"));
		Assert.Same(game.stars[3], game.screenWin.transform.FindChild("stars").GetComponent<Image>().sprite);
		Assert.True(game.isPaused());
	}
}
