// Stand-in for UnityEngine.Screen: the size is set by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static int sleepTimeout;
	}
}
