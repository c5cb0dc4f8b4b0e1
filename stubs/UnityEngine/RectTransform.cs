// Stand-in for UnityEngine.RectTransform: a UI element's transform; the anchored position and size are held.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
