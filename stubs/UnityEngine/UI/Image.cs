// Stand-in for UnityEngine.UI.Image: its sprite and fill, kept within 0..1.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}
}
