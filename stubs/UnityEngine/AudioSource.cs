// Stand-in for UnityEngine.AudioSource: no sound here; pitch and volume are held.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public float volume = 1f;
	}
}
