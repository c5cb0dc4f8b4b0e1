// Stand-in for UnityEngine.Time: the clock that Host.Frame advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime;
		public static float time;
		internal static bool inFixedStep;

		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : unscaledDeltaTime * timeScale; } }
		/// <summary>
		/// Not smoothed here, unlike Unity's.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}
}
