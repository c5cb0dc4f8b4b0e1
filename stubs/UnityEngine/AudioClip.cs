// Stand-in for UnityEngine.AudioClip: no audio here; a blank placeholder.
namespace UnityEngine
{
	public class AudioClip : Object { }
}
