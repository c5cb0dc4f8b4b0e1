// Stand-in for UnityEngine.Gizmos: editor drawing is not shown; the colour is held.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color;
	}
}
