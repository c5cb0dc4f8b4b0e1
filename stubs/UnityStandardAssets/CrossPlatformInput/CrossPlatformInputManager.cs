// Stand-in for the standard assets' CrossPlatformInputManager: reads the axes the host sets on the stand-in Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) { return Input.GetAxis(name); }
	}
}
