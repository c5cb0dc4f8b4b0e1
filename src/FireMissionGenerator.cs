/*
 * Offers fire missions. Start builds three FirePlace options from the PossibleFireSingles
 * templates and writes them into MissionInfos. Selecting an option clones that template's object
 * at its pose and activates the clone as SelectedFireSingle. It then shows the intensity bar and
 * starts the UI timer with the option's FireTime. Other scripts reach the instance through the
 * lazily cached static property and drive the bar through SetFireBar.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireMissionGenerator : MonoBehaviour {

    private static FireMissionGenerator _instance;

    public static FireMissionGenerator instance
    {
        get
        {
            if(_instance==null)
            {
                _instance=FindObjectOfType<FireMissionGenerator>();
            }
            return _instance;
        }
    }

    public enum FirePower { weak, medium, strong}
    public enum MissionStatus { notTaken, taken}
    public MissionStatus missionStatus;


    [System.Serializable]
    public class FirePlace
    {
        public int Index;
        public FireSingle fireSingle;
        public float firePower;

        private float Dist;
        public int MoneyReward;
        public string Info;
        public float FireTime;

        public FirePlace()
        {
        }

        public FirePlace (bool Rand)
        {
            // Rand picks any template. Otherwise up to 20 draws are made, stopping at the first
            // with power below 1, so the first menu slot leans toward weak fires.
            if(Rand)
                Index=Random.Range(0,instance.PossibleFireSingles.Length);
            else{
            for(int i=0;i<20;i++)
            {
                Index=Random.Range(0,instance.PossibleFireSingles.Length);
                fireSingle=instance.PossibleFireSingles[Index];
                firePower = fireSingle.power;
                if (firePower<1)
                {
                    i=20;
                }
            }
            }
            
            // Re-reads the template and power from the final Index, covering both branches.
            fireSingle=instance.PossibleFireSingles[Index];
            firePower = fireSingle.power;
            // Distance is measured from the helicopter's position when the list is generated, not
            // when the mission is selected.
            Dist=(ChopperControls.instance.transform.position-fireSingle.transform.position).magnitude;
            // The random factor scales only the second term. At 200 units and power 1, 120 +
            // 78·(0.8–1.2) gives about 182–214 s, and the reward is then about three per second,
            // varied by a further ±20%.
            FireTime=Mathf.Min(120,Dist)+60*(1+firePower*0.3f)*Random.Range(0.8f,1.2f);
            MoneyReward= (int)(FireTime * 3*Random.Range(0.8f, 1.2f));
            Debug.Log("Index = "+Index+" Money:"+Dist*(1+firePower*0.3f)/15f*Random.Range(0.8f,1.2f));
            Info= "Put out the fire at "+fireSingle.PlaceName+" for no more than "+(int)FireTime+" seconds";
        }
    }

    public FirePlace[] AvailableFirePlaces;
    public FirePlace SelectedFirePlace;

    public FireSingle[] PossibleFireSingles;
    public FireSingle SelectedFireSingle;
	private bool ListGenerated;

    public UI_SetMissionInfoText[] MissionInfos;

    public UI_PointingArrow ui_PointingArrow;

    public GameObject FireIntensityBar;
    public GameObject FireTimer;
    public UI_Timer ui_Timer;
    public Image FireBar;
    public WaterBeam[] waterBeams;

    void Start()
    {
        BTN_MissionButton();
    }

    public void SetFireBar(float percentage)
    {
        FireBar.fillAmount=percentage;
    }

	public void BTN_MissionButton(){
        FireIntensityBar.SetActive(false);
        FireTimer.SetActive(false);
        if (!ListGenerated){
			GenerateMissionList();
			ListGenerated=true;
		}
	}

	public void GenerateMissionList(){
		AvailableFirePlaces=new FirePlace[] { new FirePlace(false), new FirePlace(true), new FirePlace(true) };
		for(int i=0;i<MissionInfos.Length;i++){
			MissionInfos[i].GenerateText(AvailableFirePlaces[i]);
		}
	}

	public void BTN_SelectMission(int index){
        // Clones the template instead of activating it, so the template object itself is not
        // changed by taking a mission.
        GameObject BurningPlace=Instantiate(AvailableFirePlaces[index].fireSingle.gameObject,AvailableFirePlaces[index].fireSingle.transform.position,AvailableFirePlaces[index].fireSingle.transform.rotation);
        BurningPlace.SetActive(true);
        SelectedFireSingle=BurningPlace.GetComponent<FireSingle>();
        SelectedFirePlace=AvailableFirePlaces[index];
		MenuManagerCity.instance.MissionsButton.SetActive(false);
		MenuManagerCity.instance.SelectedMissionButton.SetActive(true);
		missionStatus=MissionStatus.taken;
		ui_PointingArrow.SetTarget();
		// Clearing the flag makes the next BTN_MissionButton call build a fresh list.
		ListGenerated=false;
        FireIntensityBar.SetActive(true);
        ui_Timer.timer = SelectedFirePlace.FireTime;
        FireTimer.SetActive(true);
	}

    public void DeactivateWaterBeams()
    {
        for (int i = 0; i < waterBeams.Length; i++)
        {
            waterBeams[i].DeactivateWaterCannon();
        }
    }

    void Update () {
	}
}
