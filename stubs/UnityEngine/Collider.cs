// Stand-in for UnityEngine.Collider: rays see it as a sphere of the given radius around its object; no contacts are detected.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}
}
