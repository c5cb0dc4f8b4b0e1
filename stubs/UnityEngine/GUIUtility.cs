// Stand-in for UnityEngine.GUIUtility: there is no renderer, so rotating the GUI draws nothing.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
