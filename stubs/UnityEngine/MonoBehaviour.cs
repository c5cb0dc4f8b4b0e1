// Stand-in for UnityEngine.MonoBehaviour: a script; the loop in Host sends it its messages.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after the given seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
	}
}
