// Stand-in for UnityEngine.Application: scene loads and quitting are recorded for the host, which builds scenes itself.
namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(int index) { Host.askedScene = index; }

		public static void Quit() { Host.quitAsked = true; }
	}
}
