/*
 * Fires rocket prefabs from a rotating set of launch points and keeps the ammo and reload state.
 * BTN_Shoot aims by raycasting from the camera through the crosshair, then CheckAutoAim may snap
 * that aim onto a convoy vehicle or a living helicopter. ShootOneRocket only fires while
 * ReadyToShoot is set. Update then runs either the recharge timer or the per-shot cooldown, and
 * UI_Rockets reads these fields to draw the ammo bar.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {
	public GameObject RocketPrefab;
	GameObject Rocket;
	public GameObject[] RocketSources;
	GameObject Source;

	public GameObject aimingPoint;//crosshair position, for aiming

	public int CurrentSource = 0;

	public float Damage = 10f;	//damage per bullet

	public int MaxAmmo = 12;
	public float CoolDown = 0.2f;//minimal gap between bullets
	public float Recharge = 0.4f;//time needed for full ammo refill

	float CoolDownTimer;
	public float RechargeTimer;

	public bool ReadyToShoot = true;
	public bool Charged = true;

	public AudioClip RocketLaunched;
	AudioSource audioSource;

	Transform cam;

	public Transform AutoAimTarget;
	public LayerMask NotPlayer; //Ignore myself, ignore bullets
	void Start() {
		audioSource = GetComponent<AudioSource> ();
		cam = Camera.main.transform;
	}

	//called from BTN_Shoot and FindTargetForAutoAim
	Quaternion CheckAutoAim(Quaternion AimForward){
		// The target is cleared first, and dotMax starts at -10, below any dot value, so the first
		// candidate always becomes the provisional best.
		AutoAimTarget = null;
		// 0 dot corner, 1 - dot center, -1 back forth. 
		float dotMax = -10f, dot;

		//simple loop trough all the bots with waypoint system
		for (int i = 0; i < ArmyMissionsGenerator.instance.CorovanVehicles.Count; i++) {
			dot = Quaternion.Dot (AimForward, Quaternion.LookRotation (ArmyMissionsGenerator.instance.CorovanVehicles [i].position - transform.position));

			if (dot > dotMax) {
				AutoAimTarget = ArmyMissionsGenerator.instance.CorovanVehicles [i];
				dotMax = dot;
			}
		}

		//loop through special bots who use pathfinding
		for (int i = 0; i < ArmyMissionsGenerator.instance.VehicleChoppers.Length; i++) {
			// Helicopters at zero or less HP are skipped, while every convoy vehicle in the list
			// is tested.
			if (ArmyMissionsGenerator.instance.VehicleChoppers [i].GetComponent<Stats> ().HP <= 0) {
				//We found a dead one, doesn't count
			} else {
				dot = Quaternion.Dot (AimForward, Quaternion.LookRotation (ArmyMissionsGenerator.instance.VehicleChoppers [i].GetComponent<ArmyBot>().Helicopter.position - transform.position));
				if (dot > dotMax) {
					AutoAimTarget = ArmyMissionsGenerator.instance.VehicleChoppers [i].GetComponent<ArmyBot>().Helicopter;
					dotMax = dot;
				}
			}
		}

		// The shot only snaps when the best target is almost exactly in line with the aim;
		// otherwise, including when no candidates exist, the original aim is returned and
		// AutoAimTarget stays null.
		if (dotMax > 0.998f) {
			return Quaternion.LookRotation (AutoAimTarget.position - transform.position);
		} else {
			AutoAimTarget = null;
			return AimForward;
		}

	}

	public void FindTargetForAutoAim(){
		Ray ray = new Ray (cam.position, aimingPoint.transform.position - cam.position);
		RaycastHit hit;

		// The 160 unit range is shorter than BTN_Shoot's 1000, and the returned rotation is
		// discarded: only AutoAimTarget is updated.
		if (Physics.Raycast (ray, out hit, 160, NotPlayer)) {
			CheckAutoAim (Quaternion.LookRotation (hit.point - transform.position));

		} else {
		}
	}

	public void BTN_Shoot(){

		if (ReadyToShoot) {
			Quaternion AimForward;
			Ray ray = new Ray (cam.position, aimingPoint.transform.position - cam.position);
			RaycastHit hit;


			if (Physics.Raycast (ray, out hit, 1000, NotPlayer)) {
				AimForward = CheckAutoAim (Quaternion.LookRotation (hit.point - transform.position));
			} else {
				// When the ray hits nothing, the rocket heads toward the crosshair object itself.
				AimForward = Quaternion.LookRotation (aimingPoint.transform.position - transform.position);
			}
			ShootOneRocket (AimForward);
		}
	}


	//Generates rocket from prefab and handles ammo counter
	public void ShootOneRocket(Quaternion rotat ){
		

		if (ReadyToShoot) {

			// CurrentSource counts shots and, taken modulo the source count, picks the launcher:
			// with two sources, the third shot (CurrentSource 2) comes from source 0 again.
			Source = RocketSources [CurrentSource % RocketSources.Length];
			Rocket = Instantiate (RocketPrefab, Source.transform.position, rotat);
			Rocket.GetComponent<Missile> ().Damage = Damage;

			CurrentSource++;
			ReadyToShoot = false;
			CoolDownTimer = 0;

			// Reaching MaxAmmo starts a recharge; ReadyToShoot stays false through it, so after
			// refilling the regular cooldown still has to elapse before the next shot.
			if (CurrentSource >= MaxAmmo) {
				RechargeTimer = 0;
				Charged = false;
			}
		}
	}

	void Update(){
		// While uncharged only the recharge timer advances and the cooldown is paused; a finished
		// recharge resets CurrentSource to 0, giving full ammo.
		if (!Charged) {
			RechargeTimer = RechargeTimer + Time.deltaTime;

			if (RechargeTimer >= Recharge) {
				Charged = true;
				CurrentSource = 0;
				RechargeTimer = 0;
			}
		} else {
			if (!ReadyToShoot) {
				CoolDownTimer = CoolDownTimer + Time.deltaTime;
				if (CoolDownTimer >= CoolDown) {
					ReadyToShoot = true;
					CoolDownTimer = 0;
				}
			}
		}

	}
}
