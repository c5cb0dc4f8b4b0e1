// Stand-in for UnityEngine.Texture: art is not loaded here; a texture is a blank placeholder.
namespace UnityEngine
{
	public class Texture : Object { }
}
