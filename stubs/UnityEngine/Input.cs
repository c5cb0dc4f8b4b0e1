// Stand-in for UnityEngine.Input: the host sets touches, mouse, keys and axes; a press counts as Down on the first frame it is held.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool[] mouseButtons = new bool[3];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool[] lastMouseButtons = new bool[3];
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// An axis the host never set reads 0 here, whereas Unity throws for an axis not set up in
		/// its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtons[button] && !lastMouseButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouseButtons[button] && lastMouseButtons[button]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		internal static void EndFrame()
		{
			lastMouseButtons = (bool[])mouseButtons.Clone();
			lastKeys = new HashSet<KeyCode>(keys);
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			mouseButtons = new bool[3];
			lastMouseButtons = new bool[3];
			keys.Clear();
			lastKeys.Clear();
			axes.Clear();
		}
	}
}
