/*
 * Takes photos. Entering or leaving PhotoPoint-tagged triggers marks whether the helicopter is in
 * a valid spot, and BTN_MakeSelfie queues a shot for Update. A good shot pays a distance-based
 * reward, refuels, consumes the point through PhotoMissionGenerator and records where it was
 * taken. A bad shot shows a random refusal text. BTN_CloseSelfie then reopens the map after a good
 * shot, or unpauses otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Photography : MonoBehaviour {

    private static Photography _instance;

    public static Photography instance
    {
        get
        {
            if(_instance==null)
            {
                _instance=FindObjectOfType<Photography>();
            }
            return _instance;
        }
    }

    public GameObject PhotoCamera;

    /// <summary>
    /// 0 means idle and 1 means a shot was requested; at 2 the photo view, shown for one frame, is
    /// hidden again.
    /// </summary>
    private int CameraState;

    private bool goodPhotoPosition;

    public Image CameraButton;
    public Sprite CameraButtonActive;
    public Sprite CameraButtonDisactive;

    public ColorCorrectionCurves colorCorrectionCurves;

    private int Reward;
    public Text PhotoRewardText;

    /// <summary>
    /// This is the start point for the next reward distance. It begins at the helicopter's starting
    /// position and moves to each rewarded point.
    /// </summary>
    private Vector3 PreviousPhotoPlace;
    private GameObject PointAroundMe;

    void Start()
    {
       PreviousPhotoPlace=ChopperControls.instance.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PhotoPoint"))
        {
            goodPhotoPosition = true;
            CameraButton.sprite = CameraButtonActive;
            // Kept after exit as well; only goodPhotoPosition gates its use.
            PointAroundMe = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PhotoPoint"))
        {
            goodPhotoPosition = false;
            CameraButton.sprite = CameraButtonDisactive;
        }
    }

    private static int ADSCounter;

    public GameObject BatteryRecharged;

    public void BTN_MakeSelfie()
    {
        CameraState = 1;
    }

    private bool lastPhotoIsGood;

    string[] LamePhotoTexts = new string[] 
        {
            "This photo is worth nothing",
            "Wrong position! Find better shooting point on the map!",
            "Sorry, but we don't need photos like this one",
            "Bad position. You can click on the map button to find out good positions"
        };

    public void BTN_CloseSelfie()
    {
        if (lastPhotoIsGood)
        {
            PhotoMissionGenerator.instance.ShowMap();
        } else
        {
            MenuManagerCity.instance.SetPause(false);
        }
    }

	// Update is called once per frame
	void Update () {
	    if(CameraState!=0)
        {
            if(CameraState==1)
            {
                // Color correction is turned on for bad shots and off for good ones.
                colorCorrectionCurves.enabled=!goodPhotoPosition;
                if (goodPhotoPosition)
                {
                    lastPhotoIsGood = true;
                    // The cast truncates the distance before integer division: 403 units since the
                    // previous photo gives 100, and the result is clamped to 25–150.
                    Reward = Mathf.Clamp((int)(PointAroundMe.transform.position - PreviousPhotoPlace).magnitude / 4, 25, 150);
                    MenuManagerCity.instance.GiveHimSomeMoney(Reward);
                    PhotoRewardText.text = "Reward: " + Reward;
                    PreviousPhotoPlace = PointAroundMe.transform.position;
                    // Adds 35% of capacity, capped at FuelMax: with a maximum of 120 and 50 left,
                    // fuel becomes 92.
                    ChopperControls.instance.Fuel = Mathf.Clamp(ChopperControls.instance.Fuel + ChopperControls.instance.FuelMax * 0.35f, 1, ChopperControls.instance.FuelMax);
                    PhotoMissionGenerator.instance.ConsumePoint(PointAroundMe);
                    BatteryRecharged.SetActive(true);
                    CameraButton.sprite = CameraButtonDisactive;
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Good photo", ADSCounter.ToString());
                    GBNHZshow.Instance.Show("missiontrigger1");
                } else
                {
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Bad photo", ADSCounter.ToString());
                    lastPhotoIsGood = false;  
                    PhotoRewardText.text= LamePhotoTexts[Random.Range(0, LamePhotoTexts.Length)];
                }
                PhotoCamera.SetActive(true);
                CameraState++;
                // Cleared so that another good shot needs a fresh trigger entry.
                goodPhotoPosition = false;
            } else if(CameraState==2)
            {
                PhotoCamera.SetActive(false);
                CameraState=0;
            }
        }
	}
}
