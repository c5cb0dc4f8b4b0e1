// Stand-in for the standard assets' ColorCorrectionCurves image effect: nothing is rendered; only whether it is on is held.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour { }
}
