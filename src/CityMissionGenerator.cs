/*
 * Builds and tracks cargo delivery missions. Awake collects the light and heavy loading places by
 * tag, and Start then fills AvailableCargo with three random Cargo entries and writes them into
 * the MissionInfos texts. Selecting an entry makes it SelectedCargo, aims the arrow, and spawns a
 * heavy cargo object when needed. It also clears ListGenerated, so the next mission-button press
 * rolls a new list. UnloadCargo pays the reward and reports a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityMissionGenerator : MonoBehaviour {

	public enum CargoType{Light,Heavy};
	public enum MissionStatus{notTaken,FlyToLoadArea,FlyToUnloadArea}
	public MissionStatus missionStatus;

	public UI_PointingArrow ui_PointingArrow;

	public GameObject[] HeavyCargoPrefabs;
	public GameObject HeavyCargo;
	private GameObject[] HeavyCargoPlaces;

	private GameObject[] LightCargoPlaces;

	[HideInInspector]
    private string[] LightCargoNames = new string[] {"mail-bag","flower seeds","document case","brushwork collection",
		"jewels assemblage","manual container","freezed innards","blackout product","basket of kittens","repair parts","medicial supplies",
		"instruments","fireworks","important freight","big weight","core lading","lordly burden","air cargo","chocolate cake","black box",
		"gold bars","biomaterial case","pouch with stardust","stock photography","rare materials","collectors books","mysterious box",
		"expensive toys","first strike rations"};

	[HideInInspector]
    private string[] HeavyCargoNames = new string[] {"red container","yellow container","blue сontainer","rusty container","tank car","tank with milk","tank with oil",
		"school bus","metal girder","concrete pipe","concrete beam","concrete block","concrete roadblock","a lot of mail"};

	private bool ListGenerated;

	public UI_SetMissionInfoText[] MissionInfos;

	public Cargo[] AvailableCargo;
	public Cargo SelectedCargo;

	private static CityMissionGenerator _instance;
	public static CityMissionGenerator instance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<CityMissionGenerator>();
			}
			return _instance;
		}
	}

	[System.Serializable]
	public class Cargo{
		public string CargoName;
		public CargoType cargoType;
		public int Index;
		public Transform LoadHere;
		public Transform UnloadHere;
		public string Info;
		private float Distance;
		public int MoneyReward;

		public Cargo(CargoType type){
			cargoType=type;
			if(cargoType==CargoType.Heavy){
				// This name index also selects the prefab in SpawnHeavyCargo, so HeavyCargoPrefabs
				// must be at least as long as HeavyCargoNames.
				Index=Random.Range(0,instance.HeavyCargoNames.Length);
                CargoName = instance.HeavyCargoNames[Index];
				int loadIndex=Random.Range(0,instance.HeavyCargoPlaces.Length);
				LoadHere=instance.HeavyCargoPlaces[loadIndex].transform;
				int unloadIndex=loadIndex;
				if(instance.HeavyCargoPlaces.Length>1){
					// Redraws until the unload place differs from the load place; this is
					// attempted only when two or more places exist.
					while(unloadIndex==loadIndex){
						unloadIndex=Random.Range(0,instance.HeavyCargoPlaces.Length);
					}
				}else{
					Debug.LogError("Heavy Susla-huyusla");
					Debug.Break();
				}
				UnloadHere=instance.HeavyCargoPlaces[unloadIndex].transform;
			}else{
				if(cargoType==CargoType.Light){
					Index=Random.Range(0,instance.LightCargoNames.Length);
                    CargoName = instance.LightCargoNames[Index];
					int loadIndex=Random.Range(0,instance.LightCargoPlaces.Length);
					LoadHere=instance.LightCargoPlaces[loadIndex].transform;
					int unloadIndex=loadIndex;
					if(instance.LightCargoPlaces.Length>1){
						while(unloadIndex==loadIndex){
							unloadIndex=Random.Range(0,instance.LightCargoPlaces.Length);
						}
					}else{
						Debug.LogError("Light Susla-huyusla");
						Debug.Break();
					}
					UnloadHere=instance.LightCargoPlaces[unloadIndex].transform;
				}
			}
			Distance=(LoadHere.position-UnloadHere.position).magnitude;
			{
				// Prestige upgrade level defaults to 1, as ChopperControls reads its upgrade levels.
				int prestigeLevel = PlayerPrefs.GetInt("upgrade_" + MenuManagerCity.instance.SelectedHelicopter + "_" + 4, 1);
					Debug.Log("Prestige: "+prestigeLevel);
				// Example: 300 units between places of difficulty 2 and 1 at prestige 1 gives
				// 300·2·1·1/15 = 40, which the 0.8–1.2 factor turns into 32–48.
				MoneyReward = (int)((Distance * LoadHere.GetComponent<LoadingPlace>().Difficulty * UnloadHere.GetComponent<LoadingPlace>().Difficulty * prestigeLevel / 15f) * Random.Range(0.8f, 1.2f));
				Info= "Deliver "+CargoName+" from "+LoadHere.GetComponent<LoadingPlace>().LocationName+" to the "+UnloadHere.GetComponent<LoadingPlace>().LocationName;
			}
		}
	}

	void Awake(){
		LightCargoPlaces=GameObject.FindGameObjectsWithTag("Helipad");
		HeavyCargoPlaces=GameObject.FindGameObjectsWithTag("HeavyCargoLoadingPlace");
        
    }

    void Start()
    {
        BTN_MissionButton();
    }
		



	public void SpawnHeavyCargo(){
		HeavyCargo=Instantiate(HeavyCargoPrefabs[SelectedCargo.Index],SelectedCargo.LoadHere.position,Quaternion.identity);
	}

	public void BTN_MissionButton(){
		// The list is rebuilt only when none is pending; BTN_SelectMission resets the flag.
		if(!ListGenerated){
			GenerateMissionList();
			ListGenerated=true;
		}
	}

	public void GenerateMissionList(){
        // A coin flip chooses between two light and one heavy, or one light and two heavy;
        // MissionInfos can hold at most three entries.
        if (Random.Range(0, 2) > 0)
        {
            AvailableCargo = new Cargo[] {new Cargo(CargoType.Light), new Cargo(CargoType.Light), new Cargo(CargoType.Heavy) };
        }
        else
        {
            AvailableCargo = new Cargo[] { new Cargo(CargoType.Light), new Cargo(CargoType.Heavy), new Cargo(CargoType.Heavy) };
        }
		for(int i=0;i<MissionInfos.Length;i++){
			MissionInfos[i].GenerateText(AvailableCargo[i]);
		}
	}

	public void BTN_SelectMission(int index){
		SelectedCargo=AvailableCargo[index];
		MenuManagerCity.instance.MissionsButton.SetActive(false);
		MenuManagerCity.instance.SelectedMissionButton.SetActive(true);
		missionStatus=MissionStatus.FlyToLoadArea;
		ui_PointingArrow.SetTarget();
		// Heavy cargo is spawned at its load place right away, and the rope-release button is
		// shown.
		if(SelectedCargo.cargoType==CargoType.Heavy){
			SpawnHeavyCargo();
			MenuManagerCity.instance.ReleaseRopeButton.SetActive(true);
		}
		ListGenerated=false;
	}

	public void LoadCargo(){
		// Only logs and re-aims the arrow; SelectedCargo and missionStatus stay unchanged.
		Debug.Log("I shouldn't be there!");
		ui_PointingArrow.SetTarget();
	}

	public void UnloadCargo(){
		MenuManagerCity.instance.GiveHimSomeMoney(SelectedCargo.MoneyReward);
		MenuManagerCity.instance.Win();
	}
}
