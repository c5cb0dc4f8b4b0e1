// Stand-in for UnityEngine.Rigidbody: keeps a velocity that forces change and each fixed step moves the object by; no gravity or contacts.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}
}
