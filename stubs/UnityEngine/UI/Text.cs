// Stand-in for UnityEngine.UI.Text: the string a label would show.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
	}
}
