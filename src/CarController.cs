/*
 * Drives a wheeled car through WheelColliders, either from the gGame pedal and wheel inputs or,
 * for bots, toward a waypoint found by name. Each fixed step picks throttle and steering, applies
 * them in CarMove, then moves the visible wheel meshes in UpdateWheels. Start must run before
 * FixedUpdate, because it builds the wheels array and caches the gGame component that the player
 * branch and CarMove read. The motor field records the sign of the last applied drive, and Zemla
 * reads it.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
    public bool isBot = false;

    public int botPoint = 0;
    public Vector3 botPT;

    public GameObject ff;

    /// <summary>
    /// Pairs a wheel mesh with its collider; wheelStartPos is the rest position used while
    /// airborne, and rotation is the accumulated spin angle, kept within 0 to 360 degrees.
    /// </summary>
    public class WheelData
    {
        public Transform wheelTransform;
        public WheelCollider col;
        public Vector3 wheelStartPos;
        public float rotation;
    }

    public WheelCollider[] WColForward, WColBack;
    public Transform[] wheelsF, wheelsB;

    public float motor;

    public Transform COM;
    public float velSpeed;

    protected WheelData[] wheels;

    public float time_zerno;
    public GameObject zerno;
    public Transform zernoPoint;

    private gGame _game;
    public float wheelOffset = 0.1f;
    public float wheelRadius = 0.13f;
    public float maxSteer = 30f;
    public float maxAccel = 25f;
    public float maxBrake = 50f;
    // Use this for initialization
    void Start () {
        // Registers this car's GameObject as the player on the gGame component of the object named
        // Camera.
        GameObject.Find("Camera").GetComponent<gGame>().player = gameObject;
        // centerOfMass is in the body's local space, so COM.localPosition gives the intended point
        // only when COM is a direct child of the car.
        GetComponent<Rigidbody>().centerOfMass = COM.localPosition;

        
        // Front wheels fill the first slots and rear wheels follow, so wheelsF and wheelsB must be
        // at least as long as their collider arrays.
        wheels = new WheelData[WColForward.Length + WColBack.Length];

        for (int i = 0; i < WColForward.Length; i++)
        {
            wheels[i] = SetupWheels(wheelsF[i], WColForward[i]);
        }
        for (int i = 0; i < WColBack.Length; i++)
        {
            wheels[i + WColForward.Length] = SetupWheels(wheelsB[i], WColBack[i]);
        }

        GameObject game = GameObject.Find("Camera");

        if (game != null)
        {
            _game = game.GetComponent<gGame>();
        }
    }

    WheelData SetupWheels(Transform wheel, WheelCollider col)
    {
        WheelData res = new WheelData();

        res.wheelTransform = wheel;
        res.col = col;
        res.wheelStartPos = wheel.transform.localPosition;

        return res;
    }
	// Bots Bots Bots
    void FixedUpdate()
    {

        float accel = 0;
        float steering = 0;

        if (isBot)
        {
            // The waypoint is looked up by the name "p" plus botPoint on every fixed step.
            GameObject waypoint = GameObject.Find("p"+botPoint.ToString());
            if (waypoint != null)
            {
                botPT = waypoint.transform.position;
                ff.transform.LookAt(botPT);
                float angle2bot;
                
                angle2bot = ff.transform.rotation.eulerAngles.y - this.transform.rotation.eulerAngles.y;

                Vector2 forward = new Vector2(transform.forward.x, transform.forward.z);
                forward = forward.normalized / forward.normalized.magnitude;
                Vector2 toWaypoint = new Vector2(ff.transform.forward.normalized.x, ff.transform.forward.normalized.z);
                toWaypoint = toWaypoint.normalized / toWaypoint.normalized.magnitude;
                // Unsigned angle in degrees between the car's flat forward and the flat direction
                // to the waypoint.
                angle2bot = Mathf.Acos(forward.x * toWaypoint.x + forward.y * toWaypoint.y) * Mathf.Rad2Deg;

                // Yaws the car 5 degrees right, samples its forward, then yaws back, so angle1 is
                // the angle the car would have after a small right turn.
                transform.Rotate(new Vector3(0, 5, 0));
                forward = new Vector2(transform.forward.x, transform.forward.z);
                forward = forward.normalized / forward.normalized.magnitude;

                transform.Rotate(new Vector3(0, -5, 0));

                float angle1 = Mathf.Acos(forward.x * toWaypoint.x + forward.y * toWaypoint.y) * Mathf.Rad2Deg; 
                
                float str = 0;
                float extraAccel = 0.2f;

                // If turning right would increase the angle, the waypoint is on the left, so
                // steering is negative. Example: waypoint 30 degrees left gives angle1 near 35, so
                // str is -0.667.
                if (angle1 > angle2bot)
                {
                    // Steering reaches full lock at 45 degrees or more. Example: 18 degrees gives
                    // 0.4. Near full lock extraAccel drops to 0, so throttle falls from 0.7 to 0.5.
                    str = -Mathf.Clamp(angle2bot / 45, 0, 1);
                    if (str < -0.95f)
                    {
                        extraAccel = 0;
                    }
                }
                else if (angle1 < angle2bot)
                {
                    str = Mathf.Clamp(angle2bot / 45, 0, 1);
                    if (str > 0.95f)
                    {
                        extraAccel = 0;
                    }
                }
                Debug.DrawLine(ff.transform.position, ff.transform.position + ff.transform.forward * 5);
                steering = str;
                // Throttle is 0.7 normally and 0.5 near full lock.
                accel = 0.5f + extraAccel;
            }
            else
            {
                steering = 0;
                // With no waypoint found, the bot drives straight at reduced throttle.
                accel = 0.3f;
            }
            
        }
        else
        {
            // The right pedal gives full forward or reverse, chosen by m_moveUp.
            if (_game.m_rpedal > 0)
            {
                if (_game.m_moveUp)
                {
                    accel = 1;
                }
                else
                {
                    accel = -1;
                }
            }
            // A pressed left pedal overrides the right pedal and zeroes throttle, which makes
            // CarMove brake.
            if (_game.m_lpedal > 0)
            {
                accel = 0;
            }

            steering = _game.m_wheel;
        }

        

        CarMove(accel, steering);
        UpdateWheels();

        if (time_zerno > 0)
        {
            // time_zerno counts down by one per fixed step, so an integer start of 20 triggers
            // AddZerno at 20, 15, 10 and 5.
            if (time_zerno % 5 == 0)
            {
                AddZerno();
            }
            time_zerno--;
        }
    }

    public void AddZerno()
    {
            // Only bots spawn a zerno.
            if(isBot)
        Instantiate(zerno, zernoPoint.position, Quaternion.Euler(Vector3.zero));
    }

    void UpdateWheels()
    { // Rotate Wheels
        float delta = Time.fixedDeltaTime;

        int iter = 0;
        foreach( WheelData car in wheels)
        {
            WheelHit hit;
            Vector3 lp = car.wheelTransform.localPosition;
            if (car.col.GetGroundHit(out hit))
            {
                // Moves the mesh so its centre sits wheelRadius above the ground contact, measured
                // along the car's up axis.
                lp.y -= (Vector3.Dot(car.wheelTransform.position - hit.point, transform.up) - wheelRadius);
            }
            else
            {
                // Airborne wheels hang wheelOffset below their rest position.
                lp.y = car.wheelStartPos.y - wheelOffset;
            }
            car.wheelTransform.localPosition = lp;

            // rpm times 360 over 60 gives degrees per second. Example: 120 rpm over a 0.02 s step
            // adds 14.4 degrees.
            car.rotation = Mathf.Repeat(car.rotation + delta * car.col.rpm * 360.0f / 60.0f, 360f);
            // Only the first two wheels get the collider's steer angle; these are front wheels
            // when WColForward has at least two entries.
            if (iter < 2) { 
            car.wheelTransform.localRotation = Quaternion.Euler(car.rotation, car.col.steerAngle, 90.0f);
                iter++;
            }
            else
            {
                car.wheelTransform.localRotation = Quaternion.Euler(car.rotation, 0, 90.0f);
            }
        }
    }

    void CarMove(float accel, float steer)
    {// Системы движения
        // Steer Rotate's
        foreach (WheelCollider wc in WColForward) { 
        // Example: steer 0.5 with maxSteer 30 gives a 15 degree steer angle.
        wc.steerAngle = steer * maxSteer;
        }
        // Move Rotate's
        if (accel == 0)
        {
            foreach (WheelCollider wc in WColBack)
            {
                // This reads the gGame left pedal for bots as well as for the player.
                if (_game.m_lpedal == 0)
                {
                   // Coasting releases the brake and decays motor torque by 5% each fixed step.
                   wc.brakeTorque = 0;
                   wc.motorTorque *= 0.95f;
                }
                else
                {
                    wc.brakeTorque = maxBrake;
                    motor = 0;
                }
            }
        }
        else
        {
            foreach (WheelCollider wc in WColBack)
            {
                // Above velSpeed a half brake is applied and motorTorque is left unchanged.
                if (GetComponent<Rigidbody>().velocity.magnitude > velSpeed)
                {
                    wc.brakeTorque = maxBrake * 0.5f;
                }
                else
                {
                    if(accel > 0)
                {
                        motor = 1;
                    }
                    else
                    {
                        motor = -1;
                    }
                    wc.brakeTorque = 0;
                    // Example: a bot throttle of 0.7 with maxAccel 25 gives 17.5 torque on each
                    // rear wheel.
                    wc.motorTorque = accel * maxAccel;
                    
                }
            }
        }
        Debug.Log(motor);



    }
}
