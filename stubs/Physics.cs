// Stand-in for Unity's physics (not Unity): every collider is an axis-aligned box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 extents => Vector3.zero;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = other.transform.position - transform.position, e = extents + other.extents;
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents => new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z) / 2;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		public Vector3 velocity;
		// A host sets it false for a player in the air.
		public bool isGrounded = true;
		internal override Vector3 extents => new Vector3(radius, height / 2, radius);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class LayerMask
	{
		// The layer table that the host fills, as Unity's project settings would.
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public static int NameToLayer(string name) => layers.TryGetValue(name, out int layer) ? layer : -1;
	}

	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end) => Raycast(start, end - start, out _, (end - start).magnitude);

		// The nearest box within maxDistance, leaving out a box that holds the ray's start.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (var c in Engine.Active<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 low = c.transform.position - c.extents, high = c.transform.position + c.extents;
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					if (origin[i] < low[i] || origin[i] > high[i]) inside = false;
					if (Math.Abs(d[i]) < 1e-6f) { if (origin[i] < low[i] || origin[i] > high[i]) far = -1; continue; }
					float t1 = (low[i] - origin[i]) / d[i], t2 = (high[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}
}
