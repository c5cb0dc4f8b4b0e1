// Stand-in for UnityEngine.WheelCollider: keeps the values the scripts set and read; no wheel touches the ground.
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			return false;
		}
	}
}
