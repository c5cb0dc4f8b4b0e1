using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsAndSceneryTests : EngineTest {

	/// <summary>A check screen for a book, with the private fields its scene sets.</summary>
	static TestAds Screen(string bookId){
		TestAds ads = Scenes.Obj("TestAds", null, false).AddComponent<TestAds>();
		foreach(var (field, value) in new (string, object)[] { ("loadingPanel", Scenes.Obj("Loading", null, false)), ("charText", ads.gameObject.AddComponent<Text>()), ("bookId", bookId) }){
			typeof(TestAds).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ads, value);
		}
		ads.gameObject.SetActive(true);
		return ads;
	}

	[Fact]
	public void CheckScreenListsItsOwnBooksCharactersAfterTheAdsAnswer(){
		GBNCloud.folder = Path.Combine(System.AppContext.BaseDirectory, "data", "books");
		TestAds balance = Screen("balance"), empty = Screen("empty"), closed = Screen("balance");
		GameObject panel = GameObject.Find("Loading");
		Text text = balance.GetComponent<Text>();
		Assert.True(panel.activeSelf);
		// Switched off before the only frame, so its text is expected to stay empty.
		closed.gameObject.SetActive(false);
		Host.Frame();
		// Expected text, in Russian: loading data, Crosspromo and Youtube data not loaded, cloud
		// unavailable in red, data loaded from the file, then one line per character.
		Assert.Equal("Загрузка данных..\nНе загружены данные по Crosspromo и Youtube\n<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n"
			+ "0 - Knight (30) <color=red>100</color>\n1 - Archer (25) <color=red>75</color>\n", text.text);
		Assert.Equal("Загрузка данных..\nНе загружены данные по Crosspromo и Youtube\n<color=red>Облако недоступно</color>\nДанных в файле нет\n", empty.GetComponent<Text>().text);
		Assert.Equal("", closed.GetComponent<Text>().text);
		Assert.False(panel.activeSelf);

		balance.Restart();
		Assert.True(panel.activeSelf);
		Assert.Equal(0, Host.askedScene);
		balance.Reward();
		Assert.Equal("Reward\n", text.text);
	}

	[Fact]
	public void SceneryTurnsAndFloats(){
		Camera cam = Scenes.Add<Camera>("MainCamera", null);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(10, 10, 0);
		Transform random = Scenes.Add<CamRandomRotation>("RandomCam", null).transform;
		Transform eye = Scenes.Add<PyramidEyeLookAtter>("Eye", null).transform;
		Transform floating = Scenes.Add<RandomFloating>("Float", null).transform;
		floating.position = new Vector3(40, -12, 100);
		Vector3 angles = random.localEulerAngles;
		Assert.InRange(angles.x, 15, 85);
		// Angles are wrapped into 0..360, so a y of -30 reads 330; this check allows y within 50
		// of 0 on either side.
		Assert.True(angles.y <= 50 || angles.y >= 310);
		for(int i=0;i<200;i++){
			Host.Frame();
			Vector3 d = floating.position - new Vector3(40, -12, 100);
			Assert.True(Mathf.Abs(d.x) <= 0.5f && Mathf.Abs(d.y) <= 0.5f && Mathf.Abs(d.z) <= 0.5f);
		}
		Assert.NotEqual(new Vector3(40, -12, 100), floating.position);
		// The eye stays at the origin, so facing the camera means forward lines up with the
		// camera's position; 0.9999 allows under one degree.
		Assert.True(Vector3.Dot(eye.forward, cam.transform.position.normalized) > 0.9999f);
	}
}
