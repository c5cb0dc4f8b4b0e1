// Stand-in for UnityEngine.Sprite: a blank placeholder that scripts assign to images.
namespace UnityEngine
{
	public class Sprite : Object { }
}
