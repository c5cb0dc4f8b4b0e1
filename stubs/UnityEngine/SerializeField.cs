// Stand-in for UnityEngine.SerializeField: marks a private field that a scene sets and Instantiate copies.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute { }
}
