/*
 * Runs the city scene's helicopter shop and mission outcome screens. Money, ownership, the
 * selected helicopter and per-stat upgrade levels are stored in PlayerPrefs, under keys built from
 * the helicopter index and the stat index. Start seeds defaults on first run. UpdateShopWindow
 * then reads those keys to set models, buttons and bars, and SetHelicopterParameters turns upgrade
 * levels into control multipliers. Each BTN_ purchase writes prefs, then calls UpdateShopWindow to
 * redraw. Win and loss methods pause through SetPause and show panels, and a shared cooldown
 * limits how often GBNHZshow runs on a loss.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManagerCity : MonoBehaviour {
	public int money;
	public Text[] moneyText;
	/// <summary>
	/// Price per helicopter index; index 0 costs nothing and is marked bought on first run.
	/// </summary>
	private int[] HelicoptersCost =  {0,400,500,700,1000,1400,2000,3000,4500};
	/// <summary>
	/// Price of the next upgrade step, indexed by the current level 0 to 9, so level 10 has no
	/// entry.
	/// </summary>
	private int[] UpgradeCost =  {100,120,140,170,210,270,330,420,500,600};
	/// <summary>
	/// Starting level for each helicopter (row) and stat (column), copied into prefs on first run;
	/// the maximum allowed is this plus 5.
	/// </summary>
	private int[,] StartParams = {{2,1,2,1},{2,2,2,2},{3,2,3,2},{3,3,2,3},{4,3,4,3},{4,4,4,4},{5,4,5,3},{5,5,4,4},{5,5,5,5}};
	public GameObject[] HelicopterModels;
	public GameObject BuyButton;
	public Text HelicopterCostText;
	public Image[] Bars;
	public Image[] BarsMaxAvailable;
	public GameObject[] UpgradeButtons;
	public Text[] UpgradeCostTexts;
	public GameObject NextHelicopterButton;
	public GameObject PreviousHelicopterButton;
	public int SelectedHelicopter;
	public ChopperControls chopperControls;
	public ZeroRotation zeroRotation;
	public Text MaxFuelText;
	public GameObject MissionsButton;
	public GameObject SelectedMissionButton;
	public GameObject ReleaseRopeButton;
	public GameObject LoadCargoButton;
	public GameObject UnloadCargoButton;
	public GameObject EnterBaseButton;
	public GameObject FuelAndRepairButton;
	public GameObject FuelButton;
	public int RewardForMission;
	public GameObject RewardPanel;
	public Text RewardForMissionText;
	public GameObject DeadScreen;
	public GameObject CollisionDeadScreen;
	public GameObject TimeDeadScreen;
	public GameObject RunAwayDeathScreen;
	private float RepairTimer;
	/// <summary>
	/// Seconds a loss waits before GBNHZshow may run again. The timer starts at 0, so the first
	/// loss shows it.
	/// </summary>
	private float RepairTimerCoolDown = 120f;
	private float CollisionTimer;
	private float CollisionCoolDown = 5f;
	private float ADSTimer;
	private float ADSTimerCoolDown = 120f;
	public GameObject ReturnToBaseText;
	public bool DieCycle;
	public AudioSource HelicopterSound;
	public AudioSource Music;
	bool MusicIsOn;
	public GameObject Damaged;
	public GameObject ButtonNestScreenFromShop;
	static private int ADS_UpgradeCounter;

	static MenuManagerCity _instance;
	
	/// <summary>
	/// Lazily finds and caches the scene's MenuManagerCity; stays null if the scene has none.
	/// </summary>
	public static MenuManagerCity instance
	{
		get
		{
			if(_instance == null) _instance = GameObject.FindObjectOfType<MenuManagerCity>();
			return _instance;
		}
	}
	
	/// <summary>
	/// Rebuilds the whole shop view from PlayerPrefs, so every purchase or selection change ends
	/// with a call here.
	/// </summary>
	public void UpdateShopWindow(){

		money = PlayerPrefs.GetInt("money");
		SelectedHelicopter = PlayerPrefs.GetInt("selectedhelicopter");
		
		for(int i=0; i<HelicopterModels.Length; i++){
			if(i == SelectedHelicopter){
				HelicopterModels[i].SetActive(true);
			}else{
				HelicopterModels[i].SetActive(false);
			}
		}
		if(PlayerPrefs.HasKey("helicopterbought_" + SelectedHelicopter)) {
			BuyButton.SetActive(false);
			HelicopterCostText.text = "Owned";
			SetUpgradeButtons(true);
			ButtonNestScreenFromShop.SetActive(true);
		}else{
			BuyButton.SetActive(true);
			HelicopterCostText.text = HelicoptersCost[SelectedHelicopter].ToString();
			SetUpgradeButtons(false);
			ButtonNestScreenFromShop.SetActive(false);
		}
		
		// Hiding Previous at index 0 and Next at the last model keeps stepping through the list
		// within HelicopterModels.
		if(SelectedHelicopter <= 0){
			PreviousHelicopterButton.SetActive(false);
		}else{
			PreviousHelicopterButton.SetActive(true);
		}
		
		if(SelectedHelicopter >= (HelicopterModels.Length - 1)){
			NextHelicopterButton.SetActive(false);
		}else{
			NextHelicopterButton.SetActive(true);
		}
		
		for(int i = 0; i < Bars.Length; i++){
			int CurrentBarAmount = PlayerPrefs.GetInt("upgrade_" + SelectedHelicopter + "_" + i);
			// Levels run 0 to 10, so level 3 fills the bar to 0.3.
			Bars[i].fillAmount = (float)CurrentBarAmount/10;
			int MaxBarCount = PlayerPrefs.GetInt("upgrademax_" + SelectedHelicopter + "_" + i);
			BarsMaxAvailable[i].fillAmount = (float)MaxBarCount/10;
			
			// The price is shown only while another step is allowed: level 3 with max 8 shows
			// UpgradeCost[3] = 170, but level 8 with max 8 shows nothing.
			if(CurrentBarAmount<10){
				UpgradeCostTexts[i].text = UpgradeCost[CurrentBarAmount].ToString();
				if(CurrentBarAmount >= MaxBarCount){
					UpgradeCostTexts[i].text = "";
				}
			}else{
				UpgradeCostTexts[i].text = "";
			}
			
		}
		
		
		SetHelicopterParameters();
	}
	
	/// <summary>
	/// An upgrade button is active only when the helicopter is owned and its current level is below
	/// its max level.
	/// </summary>
	void SetUpgradeButtons(bool owned){
		for(int i = 0; i < UpgradeButtons.Length; i++){
			UpgradeButtons[i].SetActive(false);
			if(owned){
				if(PlayerPrefs.GetInt("upgrade_" + SelectedHelicopter + "_" + i) < PlayerPrefs.GetInt("upgrademax_" + SelectedHelicopter + "_" + i)){
					UpgradeButtons[i].SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// The FirstRun key guards this, so defaults are written once and later saves are kept. It must
	/// run before UpdateShopWindow reads the keys.
	/// </summary>
	void SetStartParams(){
		if(!PlayerPrefs.HasKey("FirstRun")){
			PlayerPrefs.SetInt("FirstRun", 1);
			PlayerPrefs.SetInt("currentmission", 1);
			PlayerPrefs.SetInt("selectedhelicopter", 0);
			PlayerPrefs.SetInt("helicopterbought_0", 1);
			for(int i = 0; i<HelicopterModels.Length; i++){
				for(int y = 0; y < Bars.Length; y++){
					// For example, helicopter 2, stat 0 gets level 3 and max 8.
					PlayerPrefs.SetInt("upgrade_" + i + "_" + y, StartParams[i,y]);
					PlayerPrefs.SetInt("upgrademax_" + i + "_" + y, StartParams[i,y]+5);
				}
			}
		}
	}
	
	public UI_Fuel_Bar uiFuelBar;
	/// <summary>
	/// Stat 3 drives both rotation values and stat 1 drives speed. Level 4 on stat 3 gives
	/// RotateMultiplier 1.2 and RotateHorMultiplier 5.
	/// </summary>
	void SetHelicopterParameters(){
		for(int i=0; i<HelicopterModels.Length; i++){
			if(i != SelectedHelicopter){
				HelicopterModels[i].SetActive(false);
			}else{
				HelicopterModels[i].SetActive(true);
			}
		}
		// Skipped when no ChopperControls is assigned; only the models are toggled then.
		if(chopperControls != null){
			chopperControls.RotateMultiplier = 0.8f + 0.1f*PlayerPrefs.GetInt("upgrade_" + SelectedHelicopter + "_3");
			chopperControls.SpeedMultiplier = 0.8f + 0.1f*PlayerPrefs.GetInt("upgrade_" + SelectedHelicopter + "_1");
			zeroRotation.RotateHorMultiplier = 3f + 0.5f*PlayerPrefs.GetInt("upgrade_" + SelectedHelicopter + "_3");
		}
	}
	
	// Use this for initialization
	void Start () {
		SetStartParams();
		UpdateShopWindow();
		SetHelicopterParameters();
	}
	
	public UI_Fuel_Bar uiHpBar;
	private int i;
	// Update is called once per frame
	void Update () {
		
		// Uses unscaled time so the fade continues while Time.timeScale is 0. SetPause sets
		// MusicIsOn, so the music rises during pauses and fades out during play.
		if(MusicIsOn){
			Music.volume = Mathf.Lerp(Music.volume, 1f, Time.unscaledDeltaTime);
		}else{
			Music.volume = Mathf.Lerp(Music.volume, 0f, Time.unscaledDeltaTime);
		}
		
		if(Input.GetKeyDown(KeyCode.Delete)){
			PlayerPrefs.DeleteAll();
		}
		if(Input.GetKeyDown(KeyCode.P)){
			GiveHimSomeMoney(5000);
		}
		// These timers use scaled time, so they stop counting down while the game is paused.
		RepairTimer -= Time.deltaTime;
		CollisionTimer -= Time.deltaTime;
		ADSTimer -= Time.deltaTime;
		
		for(i=0; i<moneyText.Length; i++){
			moneyText[i].text = money.ToString();
		}
	}
	/// <summary>
	/// Negative amounts deduct, and the new total is saved at once.
	/// </summary>
	public void GiveHimSomeMoney(int amount){
		money+=amount;
		PlayerPrefs.SetInt("money",money);
	}
	
	public void BTN_ChangeHelicopter(int next){
		SelectedHelicopter+=next;
		PlayerPrefs.SetInt("selectedhelicopter", SelectedHelicopter);
		UpdateShopWindow();
		SetHelicopterParameters();
	}
	
	public void BTN_BuyUpgrade(int index){
		string UpgradeKey = "upgrade_" + SelectedHelicopter + "_" + index;
		int CurrentUpgrade = PlayerPrefs.GetInt(UpgradeKey);
		// Checks the stored level against the price, charges it, then raises the level by one.
		if(UpgradeCost[CurrentUpgrade] <= money){
			GBNHZshow.Instance.Show("upgrade");
			PlayerPrefs.SetInt(UpgradeKey, CurrentUpgrade+1);
			money-=UpgradeCost[CurrentUpgrade];
			PlayerPrefs.SetInt("money",money);
			LANRIDORFlurry.Instance.pSetEventKeyVal("User upgrade", "upgrade_" + SelectedHelicopter + "_" + index);
		}
		UpdateShopWindow();
	}
	public void BTN_BuyHelicopter(){
		if(HelicoptersCost[SelectedHelicopter] <= money){
			PlayerPrefs.SetInt("helicopterbought_" + SelectedHelicopter, 1);
			money-=HelicoptersCost[SelectedHelicopter];
			PlayerPrefs.SetInt("money",money);
			LANRIDORFlurry.Instance.pSetEventKeyVal("User buy helicopter", SelectedHelicopter.ToString());
		}
		UpdateShopWindow();
	}
	
	public void BTN_Refuel(){
		LANRIDORFlurry.Instance.pSetEventStr("Refuel on helipad");
		// The refuel is logged even when the player cannot pay; it costs 100 and fills fuel to
		// FuelMax.
		if(money >= 100){
			PlayerPrefs.SetFloat("fuel", 1f);
			chopperControls.Fuel = chopperControls.FuelMax;
			GiveHimSomeMoney(-100);
		}
	}
	
	public void Die(){
		LANRIDORFlurry.Instance.pSetEventStr("User Lose");
		SetPause(true);
		DeadScreen.SetActive(true);
		// Shown only if the cooldown has expired, after which it restarts at 120 seconds.
		if(ADSTimer<0){
			GBNHZshow.Instance.Show("lose");
			ADSTimer = ADSTimerCoolDown;
		}
	}
	public void DieFromTime(){
		LANRIDORFlurry.Instance.pSetEventStr("User Lose (out of time)");
		SetPause(true);
		TimeDeadScreen.SetActive(true);
		if(ADSTimer<0){
			GBNHZshow.Instance.Show("lose");
			ADSTimer = ADSTimerCoolDown;
		}
	}
	public void TimeADSRevive(){
		LANRIDORFlurry.Instance.pSetEventStr("User revive with ADS (out of time)");
		SetPause(false);
		TimeDeadScreen.SetActive(false);
		// Restarts the fire timer at a quarter of the fire's full time, for example 15 for a
		// FireTime of 60.
		FireMissionGenerator.instance.ui_Timer.timer = FireMissionGenerator.instance.SelectedFirePlace.FireTime * 0.25f;
	}
	
	/// <summary>
	/// Each hit removes one Water and counts damage, but hits closer than 5 seconds apart are
	/// ignored. At 0 Water, DieCycle is set rather than pausing here.
	/// </summary>
	public void DieFromCollision(){
		if(CollisionTimer<0){
			Damaged.SetActive(true);
			LANRIDORFlurry.Instance.pSetEventKeyVal("User collide with building", ChopperControls.instance.Water.ToString());
			ChopperControls.instance.Water-=1;
			ChopperControls.instance.DamageSoFar++;
			if(ChopperControls.instance.Water<=0){
				DieCycle = true;
				ChopperControls.instance.DamageSoFar = 0;
			}
			CollisionTimer = CollisionCoolDown;
		}
	}
	/// <summary>
	/// Unlike Die, this runs GBNHZshow without checking the cooldown, and still restarts it. It
	/// also clears DieCycle.
	/// </summary>
	public void RealDieFromCollision(){
		SetPause(true);
		CollisionDeadScreen.SetActive(true);
		CollisionTimer = CollisionCoolDown;
		DieCycle = false;
		GBNHZshow.Instance.Show("lose");
		ADSTimer = ADSTimerCoolDown;
	}
	
	public void BTN_Restart(){
		LANRIDORFlurry.Instance.pSetEventKeyVal("Restart Level", PlayerPrefs.GetInt("currentmission").ToString());
		SetPause(false);
		Application.LoadLevel(1);
	}
	public void BTN_ReturnToMainMenu(){
		LANRIDORFlurry.Instance.pSetEventKeyVal("Player quit to menu", PlayerPrefs.GetInt("currentmission").ToString());
		SetPause(false);
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Restores half of FuelMax, or half of WaterMax truncated to an int (WaterMax 5 gives 2), then
	/// closes both loss screens and resumes play.
	/// </summary>
	public void RewardedSurvive(bool refuel){
		LANRIDORFlurry.Instance.pSetEventKeyVal("Reward repair and refuel", PlayerPrefs.GetInt("currentmission").ToString());
		if (refuel) {
			PlayerPrefs.SetFloat ("fuel", 1f);
			chopperControls.Fuel = chopperControls.FuelMax/2;
		} else {
			ChopperControls.instance.Water = (int)(ChopperControls.instance.WaterMax/2);
		}
		SetPause(false);
		DeadScreen.SetActive(false);
		CollisionDeadScreen.SetActive(false);
		RepairTimer = RepairTimerCoolDown;
	}
	
	/// <summary>
	/// Pausing also turns the helicopter sound nearly silent and lets the music fade back in.
	/// </summary>
	public void SetPause(bool set){
		if(set){
			HelicopterSound.volume = 0.01f;
			Time.timeScale = 0f;
		}else{
			HelicopterSound.volume = 1f;
			Time.timeScale = 1f;
		}
		MusicIsOn = set;
	}
	public void WinWithDelay(){
		FireMissionGenerator.instance.FireTimer.SetActive(false);
		// Invoke uses scaled time, so the 3-second delay before Win only passes while the game is
		// not paused.
		Invoke("Win", 3);
	}
	public void Win(){
		SetPause(true);
		RewardPanel.SetActive(true);
		GiveHimSomeMoney(FireMissionGenerator.instance.SelectedFirePlace.MoneyReward);
		Invoke("ShowADS", 2f);
		LANRIDORFlurry.Instance.pSetEventKeyVal("Player win", FireMissionGenerator.instance.SelectedFirePlace.firePower.ToString());
	}
	
	public void ShowADS(){
		GBNHZshow.Instance.Show("missiontrigger2");
	}
	
	/// <summary>
	/// Marks the mission as not taken and swaps the mission buttons back so a new mission can be
	/// picked.
	/// </summary>
	public void BTN_CloseWinPanel(){
		FireMissionGenerator.instance.missionStatus = FireMissionGenerator.MissionStatus.notTaken;
		FireMissionGenerator.instance.ui_PointingArrow.SetTarget();
		FireMissionGenerator.instance.BTN_MissionButton();
		MissionsButton.SetActive(true);
		SelectedMissionButton.SetActive(false);
	}
	
	public void ShowLoadCargoButton(bool show){
		LoadCargoButton.SetActive(show);
	}
	
	public void ShowUnloadCargoButton(bool show){
		UnloadCargoButton.SetActive(show);
	}
}
