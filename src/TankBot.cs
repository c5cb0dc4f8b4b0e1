/*
 * Drives an enemy ground vehicle through a NavMeshAgent. Start offsets its spawn point and,
 * depending on the mission type, picks a civil vehicle to escort or the first route waypoint. Each
 * frame CheckVision updates seePlayer and StateManager sets destinations. A vehicle with a turret
 * that sees the player turns the turret and fires through Shooting; if the player is outside its
 * firing cone, it drives to a new spot, waits there and then returns to InitiateState.
 */
using UnityEngine;
using UnityEngine.AI;

public class TankBot : ArmyBot {

	/// <summary>
	/// seePlayer stays NeverSaw until the first sighting and afterwards only switches between
	/// CanSee and SawBefore.
	/// </summary>
	public enum canSeePlayer{NeverSaw = 0, SawBefore = 10, CanSee = 20};
	public enum State{
		Stay = 10, Convoy = 20, Patrol = 30, ChaoticMove = 40, MoveToBetterPosition = 50, RunAway = 60, Follow = 70
	};// add another enum for additional commands
	public State state = State.ChaoticMove;
	public State InitiateState = State.ChaoticMove;

	NavMeshAgent agent;

	float StayTimerMax = 10f;
	float StayTimer = 0;

	public Transform VisionPoint;
	public canSeePlayer seePlayer;
	public bool HasTower;
	public Transform Tower;
	Shooting shooting;

	public GameObject[] ConvoyTargets;
	public GameObject[] PatrolPoints;
	public Vector3 ConvoyVectorOffset;
	public int ChosenConvoyTarget;

	GameObject Player;
	Transform pltr;


	Vector3 playerGround;

	Quaternion targetRotation;

	int IndexInCorovan;
	int CurrentWayPoint;

	Vector3 RandomDispersion(bool HorizontalOnly){
		if (HorizontalOnly) {
			return new Vector3 (Random.Range (-1f, 1f), 0, Random.Range (-1f, 1f));
		} else {
			return new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
		}
	}
		
	void Awake () {
		agent = GetComponent<NavMeshAgent> ();
		Player = GameManager.instance.Player;
		pltr = Player.transform;
		shooting = GetComponent<Shooting> ();
	}

	void Start(){

		// Shifts the spawn by up to 10 units along each local horizontal axis so vehicles spawned
		// together do not overlap.
		transform.Translate (RandomDispersion (true) * 10f);

		if (ArmyMissionsGenerator.instance.CurrentMissionType == ArmyMissionsGenerator.ArmyMissionType.Convoy) {

			ConvoyTargets = ArmyMissionsGenerator.instance.VehicleCivil;
			SetConvoyTargetVector ();
		} else if (ArmyMissionsGenerator.instance.CurrentMissionType == ArmyMissionsGenerator.ArmyMissionType.LinearConvoy) {
			SetNewWayPoint ();
		}

	}

	//called from ArmyMissionsGenerator after selecting the route of a Civil vehicle
	public void SetConvoyTargetVector(){

		ChosenConvoyTarget = Random.Range (0, ConvoyTargets.Length);

		// The offset is rerolled until its squared length reaches 240 (about 15.5 m); each axis
		// spans up to 20, so lengths reach about 28. An offset already long enough from an earlier
		// call is kept.
		while (ConvoyVectorOffset.sqrMagnitude < 240f) {	//15 meters minimal dispersion
			ConvoyVectorOffset = RandomDispersion (true) * 20;	//dispersion by horizontal axis with huge radius

		}
	}

	//called from ArmyMissionGenerator.UpdateCorovanIndexes 
	public void UpdateIndex(){
		IndexInCorovan = ArmyMissionsGenerator.instance.CorovanVehicles.IndexOf (transform);
		// The lead vehicle (index 0) gets priority 1 and each follower a larger number; an entry
		// missing from the list gets IndexOf -1 and so priority 0.
		agent.avoidancePriority = 1 + IndexInCorovan;		//Only way is to rebuild list of references in Agents every time someone added/deleted
	}

	//checking is hated player visible
    void CheckVision()
    {

        RaycastHit hit;

        if (Physics.Raycast(VisionPoint.position, pltr.position - VisionPoint.position, out hit, 150))
        {

            // Any other collider between the vision point and the player counts as blocked sight.
            if (hit.collider.transform == pltr)
            {
				seePlayer = canSeePlayer.CanSee;

            }
            else
            {
				if (seePlayer == canSeePlayer.CanSee) {
					seePlayer = canSeePlayer.SawBefore;
				}
            }
        }
        else
        {
			// A miss within 150 units downgrades a known player to SawBefore and leaves NeverSaw
			// unchanged.
			if (seePlayer != canSeePlayer.NeverSaw) {
				seePlayer = canSeePlayer.SawBefore;
			}
        }
    }

	void FindBetterPosition(){
		playerGround = new Vector3 (pltr.position.x, Tower.position.y, pltr.position.z);
		// Heads 100 units away from the player along the horizontal line from the player through
		// the tank: player at (0,0) and tank at (30,40) give direction (0.6,0.8) and destination
		// (60,80).
		agent.SetDestination (playerGround + (transform.position - playerGround).normalized*100f);
	}

	void SetNewWayPoint(){
		// Sets the current waypoint as the destination, then advances the index, wrapping to 0 at
		// ChainLength.
		agent.SetDestination (ArmyMissionsGenerator.instance.ConvoyPointsChain [CurrentWayPoint].position);
		CurrentWayPoint++;
		if (CurrentWayPoint >= ArmyMissionsGenerator.instance.ChainLength) {
			CurrentWayPoint = 0;
		}
	}

	void StateManager(){
		if (state == State.ChaoticMove) {
			// Near the end of a path, a new random destination up to 200 units away on each
			// horizontal axis is chosen.
			if (agent.remainingDistance < 5) {
				agent.SetDestination (transform.position + RandomDispersion (true) * 200);
			}
		} else if (state == State.MoveToBetterPosition) {
			if (agent.remainingDistance < 5) {
				state = State.Stay;
			}
		} else if (state == State.Convoy) {
			// Convoy re-targets every frame, so the escort tracks the moving civil vehicle at its
			// fixed offset.
			agent.SetDestination (ConvoyTargets [ChosenConvoyTarget].transform.position + ConvoyVectorOffset);
		} else if (state == State.Patrol) {
		} else if (state == State.RunAway) {
		} else if (state == State.Stay) {
			// After StayTimerMax (10 s) of standing, the tank returns to its initial state.
			StayTimer = StayTimer + Time.deltaTime;
			if (StayTimer >= StayTimerMax) {
				state = InitiateState;
				StayTimer = 0;
			}
		} else if (state == State.Follow) {

			// Followers chase the vehicle ahead of them in CorovanVehicles; only the leader walks
			// the waypoint chain, taking the next point within 15 units of the current one.
			if (IndexInCorovan > 0) {				
				agent.SetDestination (ArmyMissionsGenerator.instance.CorovanVehicles [IndexInCorovan - 1].position);
			} else {
				if (agent.hasPath) {
					if (agent.remainingDistance < 15) {
						SetNewWayPoint ();
					}
				}
			}
		}
	}

	void Update () {
		
		CheckVision ();
		StateManager ();

		if (seePlayer == canSeePlayer.CanSee) {
			if (HasTower) {
				playerGround = new Vector3 (pltr.position.x, Tower.position.y, pltr.position.z);
				targetRotation = Quaternion.LookRotation (playerGround - Tower.position);
				// Slerping by deltaTime turns the turret gradually toward the player at turret
				// height.
				Tower.rotation = Quaternion.Slerp (Tower.rotation, targetRotation, Time.deltaTime);
					//make it steady
				targetRotation = Quaternion.LookRotation(pltr.position + RandomDispersion(false)*0.5f - Tower.position);


				// Fires only when the turret faces within roughly 26 degrees of the player (dot
				// above 0.9); otherwise it relocates and enters MoveToBetterPosition.
				if (Vector3.Dot (Tower.forward, (pltr.position - Tower.position).normalized) > 0.9f) {
					// Called every frame while aligned; Shooting ignores calls until its cooldown
					// sets ReadyToShoot, which paces the fire rate.
					shooting.ShootOneRocket (targetRotation);
				} else {
					FindBetterPosition ();
					state = State.MoveToBetterPosition;
				}
			}
		}

	}
}
