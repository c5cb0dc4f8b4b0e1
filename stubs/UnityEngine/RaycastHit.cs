// Stand-in for UnityEngine.RaycastHit: the nearest collider a ray met, and where.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}
}
