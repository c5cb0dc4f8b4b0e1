// Stand-in for UnityEngine.Debug: logs go to the console; breaks and lines do nothing.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
		public static void Break() { }
		public static void DebugBreak() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
