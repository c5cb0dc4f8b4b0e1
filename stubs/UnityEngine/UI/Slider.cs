// Stand-in for UnityEngine.UI.Slider: holds its value.
namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;
	}
}
