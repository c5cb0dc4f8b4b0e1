// Stand-in for UnityEngine.Physics: rays against the active colliders, each a sphere; a ray that starts inside one does not hit it.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			// Passes -1, so every layer counts, whereas Unity's default mask leaves out the Ignore
			// Raycast layer.
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, -1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction), inside = oc.sqrMagnitude - c.radius * c.radius, disc = b * b - inside;
				if (inside <= 0 || disc < 0) continue;
				float t = -b - MathF.Sqrt(disc);
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance) {
					hitInfo = new RaycastHit { distance = t, point = ray.origin + ray.direction * t, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
