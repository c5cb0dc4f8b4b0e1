// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene load is recorded for the host.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Host.askedScene = sceneBuildIndex; }
	}
}
