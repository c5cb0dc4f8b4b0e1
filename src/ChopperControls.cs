/*
 * Flies the helicopter. FixedUpdate turns the stick and slider axes into forces and a slerped body
 * rotation, and Update drains fuel and drives the low-fuel warning and death. SetStartParams runs
 * at Awake, and may be called again; it reads the selected helicopter's PlayerPrefs upgrade levels
 * to set fuel and water capacity. While MenuManagerCity reports its die cycle, FixedUpdate
 * switches to a spinning fall that ends in RealDieFromCollision. Other scripts reach the instance
 * through the lazily cached static property and edit Fuel directly.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class ChopperControls:MonoBehaviour {

	private static ChopperControls _instance;
	public static ChopperControls instance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<ChopperControls>();
			}
			return _instance;
		}
	}
    public Slider slider;
	private Transform tr;
	private Rigidbody rb;
	private float RotateHor=500f;
	private float SpeedVert=250f;
	private float SpeedForward=350f;
	public float SpeedMultiplier=1f;
	public float RotateMultiplier=1f;


	public float Fuel=500f;
	public float FuelMax=500f;
    public float Water=5f;
    public float WaterMax=5f;
    public float WaterHeight=50f;
    public float WaterGrabPerSecond=7f;
    private float AxisHor;
    private float AxisVert;
    private float sliderValue;
    private float sliderValueBeforeDeadZone;
    public Transform QuaternionsParent;
    public GameObject ForwardLimit;
    public GameObject BackLimit;
    private Quaternion forwardLimit;
    private Quaternion backLimit;
    private float maxForwardValue;
    private float maxBackValue;
    private Quaternion TargetRotation;
    private Vector3 forw;
    public GameObject LowOnFuelWarning;

	public Text SpeedText;
	public bool OnTheHelipad;

	public AudioSource RotorSound;

	public int DamageSoFar;

	void Awake(){
		SetStartParams(true);
	}

	public void SetStartParams(bool FullFuel){
		int heliIndex=PlayerPrefs.GetInt("selectedhelicopter",0);
		// Upgrade level 1, the default, gives 90 + 30 = 120 fuel, and fuel drains one unit per
		// second away from the helipad.
		FuelMax=90+(PlayerPrefs.GetInt("upgrade_"+heliIndex+"_2",1))*30;
        WaterMax = (PlayerPrefs.GetInt("upgrade_" + heliIndex + "_0", 1));
		if(FullFuel){
			Fuel=FuelMax;
            Water = WaterMax;
		}else{
			Fuel=Mathf.Clamp(Fuel,1,FuelMax);
            // Water becomes WaterMax minus DamageSoFar, with a floor of 1: WaterMax 5 with 2
            // damage gives 3.
            Water = Mathf.Clamp(WaterMax, 1, Mathf.Max(1, WaterMax - DamageSoFar));
		}
	}

	void Start () {
		rb=GetComponent<Rigidbody>();
		tr=transform;
        maxForwardValue = 1.0f;
        maxBackValue = -1.0f;

    }
	
	void Update () {
		if(!OnTheHelipad){
			Fuel-=Time.deltaTime;
		}

		// The warning shows below 20% of capacity, for example below 24 when FuelMax is 120.
		// Negative fuel always falls inside this branch, so the death check lives here.
		if(Fuel<FuelMax*0.2f){
			LowOnFuelWarning.SetActive(true);
			if(Fuel<0){
				MenuManagerCity.instance.Die();
			}
		}else{
			LowOnFuelWarning.SetActive(false);
		}
	}

    private float FallTimer;

    private float GlobalFallTimer;

    private Vector3 DeathPosition;

    private float sqrDist;

    void FixedUpdate () {
		if(!MenuManagerCity.instance.DieCycle){
            forwardLimit = ForwardLimit.transform.rotation;
            backLimit = BackLimit.transform.rotation;
            sliderValue = CrossPlatformInputManager.GetAxis("Vertical2");
            // Positive slider input tilts toward ForwardLimit and negative input toward BackLimit,
            // using the input's magnitude as the slerp fraction.
            if (sliderValue >= 0)
            {
                TargetRotation = Quaternion.Slerp(QuaternionsParent.rotation, forwardLimit, sliderValue);
            } else
            {
                TargetRotation = Quaternion.Slerp(QuaternionsParent.rotation, backLimit, -sliderValue);
            }

            AxisVert = CrossPlatformInputManager.GetAxis("Vertical");
            // Down input is tripled, so descending pushes three times as hard as climbing.
            if (AxisVert < 0)
            {
                AxisVert *= 3;
            }
            rb.AddForce(Vector3.up * Time.deltaTime * AxisVert * SpeedVert * SpeedMultiplier + QuaternionsParent.forward * sliderValue * Time.deltaTime * SpeedForward * SpeedMultiplier);
            float velocityMagnitude = rb.velocity.magnitude;
            // Speeds above 10 × SpeedMultiplier are eased back toward that cap each step rather
            // than clamped at once.
            if (velocityMagnitude > 10 * SpeedMultiplier)
            {
                rb.velocity = Vector3.Lerp(rb.velocity, rb.velocity.normalized * 10 * SpeedMultiplier, Time.deltaTime * 5);
            }
            // The displayed speed is the physics speed × 6.5, so 10 units per second reads 65.
            SpeedText.text = ((int)(velocityMagnitude * 6.5f)).ToString();

            if (AxisVert >= 0)
            {
                // When not descending, the pitch drifts toward speed × 0.2 with a floor of 0.7: 5
                // units per second targets 1.0.
                RotorSound.pitch = Mathf.Lerp(RotorSound.pitch, Mathf.Max(0.7f, velocityMagnitude * 0.2f), Time.deltaTime);
            } else
            {

                RotorSound.pitch = Mathf.Lerp(RotorSound.pitch, 0.3f, Time.deltaTime);
            }

            rb.MoveRotation(Quaternion.Slerp(tr.rotation, TargetRotation, Time.deltaTime * 5));
        } else
        {
            transform.Rotate(Vector3.up * 300f * Time.deltaTime, Space.World);
            rb.AddForce(Vector3.down*10);
            FallTimer += Time.deltaTime;
            GlobalFallTimer += Time.deltaTime;
            // Once per second of falling, the fall continues only if the craft moved more than
            // about 1.41 units (√2) since the last check and has fallen for under 10 s in total. A
            // stalled or long fall calls RealDieFromCollision.
            if (FallTimer > 1.0f)
            {
                FallTimer = 0.0f;
                sqrDist = (tr.position - DeathPosition).sqrMagnitude;
                if (sqrDist > 2 && GlobalFallTimer < 10)
                {
                    DeathPosition = transform.position;
                } else
                {
                    GlobalFallTimer = 0;
                    MenuManagerCity.instance.RealDieFromCollision();
                } 
            }
        }
	}
}
