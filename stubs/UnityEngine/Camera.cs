// Stand-in for UnityEngine.Camera: nothing is rendered; Camera.main is the active camera tagged MainCamera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) {
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}
	}
}
