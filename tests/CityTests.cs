/*
 * Runs the city scene through CityScene.City and checks the helicopter shop, flight, fuel,
 * crashes, death and HUD as seen through saved PlayerPrefs values, component fields, UI texts and
 * the captured console log. Input comes from Input.axes and Input.keys, and Host.Frame advances
 * the game. Key names such as upgrade_0_1 follow the pattern shown by the tests: after the prefix
 * comes the helicopter index and then the upgrade index.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : CityScene {

	/// <summary>
	/// A fresh save writes currentmission 1 and the upgrade levels and limits, owns helicopter 0
	/// and shows its first upgrade at a fill of 0.2 out of 0.7, at a cost of 140.
	/// </summary>
	[Fact]
	public void ShopStartsWithTheFirstHelicopterAndSellsHelicoptersAndUpgrades(){
		City();
		Assert.Equal(1, PlayerPrefs.GetInt("currentmission"));
		Assert.Equal(3, PlayerPrefs.GetInt("upgrade_2_2"));
		Assert.Equal(8, PlayerPrefs.GetInt("upgrademax_2_2"));
		Assert.Equal("Owned", menu.HelicopterCostText.text);
		Assert.True(menu.HelicopterModels[0].activeSelf && menu.UpgradeButtons[0].activeSelf && menu.NextHelicopterButton.activeSelf);
		Assert.False(menu.HelicopterModels[1].activeSelf || menu.BuyButton.activeSelf || menu.PreviousHelicopterButton.activeSelf);
		Assert.Equal(0.2f, menu.Bars[0].fillAmount, 3);
		Assert.Equal(0.7f, menu.BarsMaxAvailable[0].fillAmount, 3);
		Assert.Equal("140", menu.UpgradeCostTexts[0].text);
		Assert.Equal(0.9f, heli.SpeedMultiplier, 3);
		Assert.Equal(3.5f, menu.zeroRotation.RotateHorMultiplier, 3);

		// The P key leaves 5000 money.
		PressP();
		Assert.Equal("5000", menu.moneyText[0].text);
		// The upgrade costs 5000 - 4880 = 120 and raises SpeedMultiplier from 0.9 to 1.0.
		menu.BTN_BuyUpgrade(1);
		Assert.Equal(2, PlayerPrefs.GetInt("upgrade_0_1"));
		Assert.Equal(4880, menu.money);
		Assert.Equal(1.0f, heli.SpeedMultiplier, 3);
		Assert.Contains("GBNHZshow: upgrade", log.ToString());

		menu.BTN_ChangeHelicopter(1);
		Assert.Equal("400", menu.HelicopterCostText.text);
		Assert.True(menu.BuyButton.activeSelf && menu.PreviousHelicopterButton.activeSelf);
		Assert.False(menu.UpgradeButtons[0].activeSelf);
		// Helicopter 1 costs 400, so 4880 - 400 = 4480.
		menu.BTN_BuyHelicopter();
		Assert.Equal(4480, PlayerPrefs.GetInt("money"));
		Assert.Equal("Owned", menu.HelicopterCostText.text);
		Assert.Contains("User buy helicopter = 1", log.ToString());

		heli.Fuel = 10;
		// Refuelling from 10 to full costs 100 here, taking money from 4480 to 4380.
		menu.BTN_Refuel();
		Assert.Equal(heli.FuelMax, heli.Fuel);
		Assert.Equal(4380, menu.money);
		// The Delete key stays held for this frame and the saved FirstRun key is removed.
		Input.keys.Add(KeyCode.Delete);
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("FirstRun"));
	}

	/// <summary>
	/// With FirstRun already saved, the defaults such as currentmission are not written. Upgrade 0
	/// at its limit of 7 hides its button, and with no money the upgrade, the second helicopter and
	/// the refuel all fail and change nothing.
	/// </summary>
	[Fact]
	public void FirstRunIsWrittenOnceAndPurchasesNeedTheMoney(){
		PlayerPrefs.SetInt("FirstRun", 1);
		PlayerPrefs.SetInt("helicopterbought_0", 1);
		PlayerPrefs.SetInt("upgrade_0_0", 7);
		PlayerPrefs.SetInt("upgrademax_0_0", 7);
		PlayerPrefs.SetInt("upgrade_0_1", 10);
		PlayerPrefs.SetInt("upgrademax_0_1", 12);
		PlayerPrefs.SetInt("upgrade_0_2", 3);
		PlayerPrefs.SetInt("upgrademax_0_2", 8);
		City();
		Assert.False(PlayerPrefs.HasKey("currentmission"));
		Assert.False(menu.UpgradeButtons[0].activeSelf);
		Assert.Equal("", menu.UpgradeCostTexts[0].text);
		Assert.Equal("", menu.UpgradeCostTexts[1].text);
		Assert.True(menu.UpgradeButtons[2].activeSelf);
		menu.BTN_BuyUpgrade(2);
		Assert.Equal(3, PlayerPrefs.GetInt("upgrade_0_2"));
		menu.BTN_ChangeHelicopter(1);
		menu.BTN_BuyHelicopter();
		Assert.False(PlayerPrefs.HasKey("helicopterbought_1"));
		menu.BTN_Refuel();
		Assert.Equal(0, menu.money);
	}

	/// <summary>
	/// Full input on every axis for 50 frames burns exactly 1 fuel, climbs and moves forward. It
	/// also pitches the helicopter 10 to 20 degrees, spins the rotor and keeps the rotor pitch
	/// between 0.7 and 1. The camera pivot zeroRotation stands at the helicopter's position but
	/// trails its yaw by 5 to 25 degrees.
	/// </summary>
	[Fact]
	public void FlightClimbsTiltsBurnsFuelAndIsFollowed(){
		City();
		Transform rotor = Inactive<ChopperRotorAutoRotation>("Rotor").transform;
		rotor.GetComponent<ChopperRotorAutoRotation>().RotorAxis = Vector3.up;
		rotor.gameObject.SetActive(true);
		float fuel = heli.Fuel;
		Input.axes["Vertical"] = 1;
		Input.axes["Vertical2"] = 1;
		Input.axes["Horizontal"] = 1;
		Host.Frame(50);
		Assert.Equal(fuel - 1, heli.Fuel, 2);
		Rigidbody rb = heli.GetComponent<Rigidbody>();
		Assert.True(rb.velocity.y > 0 && rb.velocity.z > 0);
		Assert.True(heli.transform.position.y > 5);
		// The speed text is the whole part of the speed × 6.5.
		Assert.Equal(((int)(rb.velocity.magnitude * 6.5f)).ToString(), heli.SpeedText.text);
		Assert.InRange(heli.transform.eulerAngles.x, 10, 20);
		Transform pivot = menu.zeroRotation.transform;
		Assert.Equal(heli.transform.position, pivot.position);
		Assert.InRange(pivot.eulerAngles.y - heli.transform.eulerAngles.y, 5, 25);
		Assert.InRange(rotor.eulerAngles.y, 1, 359);
		Assert.InRange(heli.RotorSound.pitch, 0.7f, 1);
		Assert.False(heli.LowOnFuelWarning.activeSelf);
	}

	/// <summary>
	/// Upgrade level 5 of slot 0 raises FuelMax from 120 to 150, and SetStartParams cuts the fuel
	/// of 500 down to 150.
	/// </summary>
	[Fact]
	public void FuelAndWaterLimitsComeFromTheUpgrades(){
		City();
		Assert.Equal(120, heli.FuelMax);
		heli.Fuel = 500;
		heli.DamageSoFar = 1;
		PlayerPrefs.SetInt("upgrade_0_0", 5);
		heli.SetStartParams(false);
		Assert.Equal(150, heli.FuelMax);
		Assert.Equal(150, heli.Fuel);
		Assert.Equal(4, heli.Water);
		heli.OnTheHelipad = true;
		// Ten frames on the helipad leave the fuel at 150.
		Host.Frame(10);
		Assert.Equal(150, heli.Fuel);
	}

	/// <summary>
	/// A speed of 30 is eased 10% toward the cap of 9 in one frame: 30 + (9 - 30) × 0.1 = 27.9. The
	/// text "195" is 30 × 6.5, the speed before that easing. Full downward input then gives three
	/// times the vertical speed that full upward input gives.
	/// </summary>
	[Fact]
	public void SpeedIsEasedToItsCapAndDescentIsTripled(){
		City();
		Rigidbody rb = heli.GetComponent<Rigidbody>();
		rb.velocity = new Vector3(0, 0, 30);
		Host.Frame();
		Assert.Equal(30 + (9 - 30) * 0.1f, rb.velocity.z, 3);
		Assert.Equal("195", heli.SpeedText.text);
		rb.velocity = Vector3.zero;
		Input.axes["Vertical"] = 1;
		Host.Frame();
		float up = rb.velocity.y;
		rb.velocity = Vector3.zero;
		Input.axes["Vertical"] = -1;
		Host.Frame();
		Assert.Equal(-3 * up, rb.velocity.y, 4);
	}

	/// <summary>
	/// Fuel of 20 shows the warning; 0.01 empties the tank within a frame, shows the dead screen
	/// and stops time.
	/// </summary>
	[Fact]
	public void LowFuelWarnsAndEmptyTankKills(){
		City();
		heli.Fuel = 20;
		Host.Frame();
		Assert.True(heli.LowOnFuelWarning.activeSelf);
		Assert.False(menu.DeadScreen.activeSelf);
		heli.Fuel = 0.01f;
		Host.Frame();
		Assert.True(menu.DeadScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	/// <summary>
	/// Two crashes back to back cost only one water. A crash 240 frames later does not start the
	/// death cycle, but one 11 frames after that does and resets DamageSoFar. The wreck then turns
	/// 6 degrees a frame, drops below y = 0 and ends on the crash screen with time stopped.
	/// </summary>
	[Fact]
	public void CrashesCostWaterThenTheWreckFallsAndTheFlightEnds(){
		City();
		heli.transform.position = new Vector3(50, 100, 0);
		heli.SetStartParams(true);
		Assert.Equal(2, heli.Water);
		menu.DieFromCollision();
		menu.DieFromCollision();
		Assert.Equal(1, heli.Water);
		Assert.Equal(1, heli.DamageSoFar);
		Assert.True(menu.Damaged.activeSelf);
		Host.Frame(240);
		menu.DieFromCollision();
		Assert.False(menu.DieCycle);
		Host.Frame(11);
		menu.DieFromCollision();
		Assert.True(menu.DieCycle);
		Assert.Equal(0, heli.DamageSoFar);
		float yaw = heli.transform.eulerAngles.y;
		Host.Frame();
		// Mathf.Repeat folds the yaw change into 0 to 360, so a turn past 360 still reads 6.
		Assert.Equal(6, Mathf.Repeat(heli.transform.eulerAngles.y - yaw, 360), 2);
		Host.Frame(250);
		Assert.True(heli.transform.position.y < 0 && menu.DieCycle);
		Host.Frame(270);
		Assert.True(menu.CollisionDeadScreen.activeSelf);
		Assert.False(menu.DieCycle);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("GBNHZshow: lose", log.ToString());
	}

	/// <summary>
	/// With FuelMax 150, the rewarded revive refills half, 75, and restores time and sound. A
	/// second death turns the rotor sound to 0.01, and the music eases up from 0, closing 2% of its
	/// gap to 1 each frame. Split pieces number one more than the lose entries: after 5990 frames
	/// no new entry is logged, but after unpausing and 20 more frames one is.
	/// </summary>
	[Fact]
	public void DeathShowsAnAdAtMostEvery120SecondsAndRevivesRefill(){
		City();
		PlayerPrefs.SetInt("upgrade_0_0", 5);
		heli.SetStartParams(true);
		heli.OnTheHelipad = true;
		menu.Die();
		menu.RewardedSurvive(true);
		Assert.Equal(heli.FuelMax / 2, heli.Fuel);
		Assert.False(menu.DeadScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, menu.HelicopterSound.volume);
		menu.Music.volume = 0;
		menu.Die();
		Assert.Equal(0.01f, menu.HelicopterSound.volume);
		Host.Frame(50);
		Assert.Equal(1 - System.MathF.Pow(0.98f, 50), menu.Music.volume, 3);
		heli.Water = 0;
		menu.RewardedSurvive(false);
		Assert.Equal(2, heli.Water);
		Assert.Equal(2, log.ToString().Split("GBNHZshow: lose").Length);
		Host.Frame(5990);
		menu.Die();
		Assert.Equal(2, log.ToString().Split("GBNHZshow: lose").Length);
		menu.SetPause(false);
		Host.Frame(20);
		menu.Die();
		Assert.Equal(3, log.ToString().Split("GBNHZshow: lose").Length);
		menu.BTN_Restart();
		Assert.Equal(1, Host.askedScene);
		menu.BTN_ReturnToMainMenu();
		Assert.Equal(0, Host.askedScene);
	}

	/// <summary>
	/// The fuel bar and the pad triggers are added in the City callback so they wake with the
	/// scene. Fuel 30 of 120 gives a fill of 0.25.
	/// </summary>
	[Fact]
	public void HudShowsFuelDamageFlashAndHelipadButtons(){
		UI_Fuel_Bar bar = null;
		UI_ShowMeEnterBaseButton pad = null;
		City(root => {
			bar = Scenes.Add<UI_Fuel_Bar>("FuelBar", root);
			bar.Fill = bar.gameObject.AddComponent<Image>();
			bar.Amount = Scenes.Add<Text>("Amount", root);
			bar.MaxAmount = Scenes.Add<Text>("Max", root);
			pad = Scenes.Add<UI_ShowMeEnterBaseButton>("Base", root);
			Scenes.Add<UI_ShowMeFuelAndRepair>("Repair", root);
			Scenes.Add<UI_ShowMeFuelButton>("Fuel", root);
		});
		heli.Fuel = 30;
		heli.OnTheHelipad = true;
		Host.Frame();
		Assert.Equal(0.25f, bar.Fill.fillAmount, 3);
		Assert.Equal("30", bar.Amount.text);
		Assert.Equal("/120", bar.MaxAmount.text);

		Collider player = heli.GetComponent<Collider>();
		// Sending OnTriggerEnter with the helicopter's collider acts as if it had flown onto each
		// pad.
		foreach(string pad_ in new[] { "Base", "Repair", "Fuel" }) GameObject.Find(pad_).SendMessage("OnTriggerEnter", player);
		Assert.True(menu.EnterBaseButton.activeSelf && menu.FuelAndRepairButton.activeSelf && menu.FuelButton.activeSelf);
		Assert.True(heli.OnTheHelipad);
		pad.SendMessage("OnTriggerExit", player);
		Assert.False(menu.EnterBaseButton.activeSelf || heli.OnTheHelipad);

		// The object is made inactive with a RectTransform, which the cast to MyRect needs.
		UI_ShowDamagedSign sign = Scenes.Obj("Damaged", null, false, true).AddComponent<UI_ShowDamagedSign>();
		sign.MyText = sign.gameObject.AddComponent<Text>();
		sign.MyRect = (RectTransform)sign.transform;
		sign.To = new Color(1, 0, 0, 0);
		Vspishka flash = Inactive<Vspishka>("Flash");
		flash.img = flash.gameObject.AddComponent<Image>();
		flash.White = Color.white;
		Text glow = Inactive<UI_GlowingText>("Glow").gameObject.AddComponent<Text>();
		foreach(GameObject go in new[] { sign.gameObject, flash.gameObject, glow.gameObject }) go.SetActive(true);
		// With time stopped, the flash still fades to half alpha in 5 frames.
		Time.timeScale = 0;
		Host.Frame(5);
		Assert.Equal(0.5f, flash.img.color.a, 3);
		Time.timeScale = 1;
		// After 45 frames the damage sign has shrunk to 0.675 and the flash is gone, while the
		// glow text blinks off 10 frames later and is back on 50 frames after that, when the sign
		// has hidden itself.
		Host.Frame(45);
		Assert.Equal(0.675f, sign.MyRect.localScale.x, 3);
		Assert.Equal(0, flash.img.color.a);
		Assert.True(glow.enabled);
		Host.Frame(10);
		Assert.False(glow.enabled);
		Host.Frame(50);
		Assert.False(sign.gameObject.activeSelf);
		Assert.True(glow.enabled);
	}
}
