// Stand-in for UnityEngine.UI.Graphic: a UI element's colour; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
}
