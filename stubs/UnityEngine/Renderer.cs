// Stand-in for UnityEngine.Renderer: nothing is drawn; whether it would be is held.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
