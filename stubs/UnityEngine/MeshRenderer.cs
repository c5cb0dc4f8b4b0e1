// Stand-in for UnityEngine.MeshRenderer: nothing is drawn; whether it would be is held.
namespace UnityEngine
{
	public class MeshRenderer : Renderer { }
}
