/*
 * Drives a NavMeshAgent vehicle around a looping chain of waypoints held by
 * ArmyMissionsGenerator.instance. It heads for the next point whenever less than 15 units of path
 * remain, and wraps back to the first point after ChainLength. In LinearConvoy missions, only the
 * lead vehicle follows the waypoints, while each later vehicle chases the one ahead of it in
 * CorovanVehicles.
 */
using UnityEngine;
using UnityEngine.AI;

public class ConvoyBot : ArmyBot {

    private int CurrentWayPoint;
    private NavMeshAgent agent;

    public Transform CurrentTarget;

    public Transform TargetToFollow;
    private int IndexInCorovan;

    public Vector3 DestinationOffset = Vector3.zero;
    // Use this for initialization
    private void Awake () {
        agent = GetComponent<NavMeshAgent>();
	}
	
    // Use this for initialization
    void Start () {
        SetNewWayPoint();
	}

    private void SetNewWayPoint()
    {
        agent.SetDestination(ArmyMissionsGenerator.instance.ConvoyPointsChain[CurrentWayPoint].position + DestinationOffset);
        CurrentTarget = ArmyMissionsGenerator.instance.ConvoyPointsChain[CurrentWayPoint];
        // CurrentTarget keeps the point just sent, while the counter already names the next one;
        // with ChainLength 3, the counter goes 1, 2, 0.
        CurrentWayPoint++;
        if (CurrentWayPoint >= ArmyMissionsGenerator.instance.ChainLength)
        {
            CurrentWayPoint = 0;
        }
    }

    public void UpdateIndex()
    {
        IndexInCorovan = ArmyMissionsGenerator.instance.CorovanVehicles.IndexOf(transform);
        // Index 0 gets priority 1 and index 2 gets 3, and an IndexOf result of -1 gives 0.
        agent.avoidancePriority = 1 + IndexInCorovan;
    }

    // Update is called once per frame
    void Update () {
        if (ArmyMissionsGenerator.instance.CurrentMissionType == ArmyMissionsGenerator.ArmyMissionType.LinearConvoy)
        {
            // The index stays 0 until UpdateIndex runs, so such a vehicle drives as leader.
            if (IndexInCorovan > 0)
            {
                agent.SetDestination(ArmyMissionsGenerator.instance.CorovanVehicles[IndexInCorovan - 1].position);
            }
            else if (agent.hasPath && agent.remainingDistance < 15)
            {
                SetNewWayPoint();
            }
        }
        else
        {

            if (agent.hasPath && agent.remainingDistance < 15)
            {
                SetNewWayPoint();
            } 
        }
    }
	
}
