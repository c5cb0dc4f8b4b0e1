// Stand-in for UnityEngine.HideInInspector: an editor hint with no effect at run time.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute { }
}
