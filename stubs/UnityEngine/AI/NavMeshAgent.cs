// Stand-in for UnityEngine.AI.NavMeshAgent: no navigation here; it keeps its destination and settings and does not move.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public bool hasPath;
		public int avoidancePriority = 50;
		public float speed = 3.5f;
		public float angularSpeed = 120f;

		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}
	}
}
