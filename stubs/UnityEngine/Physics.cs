// Plain stand-in for Unity's engine API, written from the scripts' calls: colliders, rays,
// rigid bodies and navigation agents.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		internal virtual (Vector3 min, Vector3 max) Bounds () => (default, default);
		internal bool Overlaps (Collider other)
		{
			var (a0, a1) = Bounds ();
			var (b0, b1) = other.Bounds ();
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	// An axis-aligned box around the transformed box.
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3 (1, 1, 1);

		/// <summary>
		/// Rays and overlaps test the world-aligned box around the rotated corners, so a rotated
		/// box reaches further here than in Unity, which uses the oriented box.
		/// </summary>
		internal override (Vector3, Vector3) Bounds ()
		{
			var min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
			var max = -min;
			for (int i = 0; i < 8; i++) {
				var corner = transform.TransformPoint (center + Vector3.Scale (size, new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
				min = new Vector3 (MathF.Min (min.x, corner.x), MathF.Min (min.y, corner.y), MathF.Min (min.z, corner.z));
				max = new Vector3 (MathF.Max (max.x, corner.x), MathF.Max (max.y, corner.y), MathF.Max (max.z, corner.z));
			}
			return (min, max);
		}
	}

	public static class Physics
	{
		const int defaultMask = ~(1 << 2);
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity, defaultMask);
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) => Raycast (ray.origin, ray.direction, out hit, distance, defaultMask);
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) => Raycast (origin, direction, out hit, distance, defaultMask);

		// The nearest hit within the distance and layer mask; a box the ray starts in is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			hit.distance = distance;
			direction = direction.normalized;
			foreach (var c in Engine.colliders) {
				if (!c.gameObject.live || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				var (min, max) = c.Bounds ();
				float near = 0, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3 && near <= far; axis++) {
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (MathF.Abs (d) < 1e-9f) { if (o < lo || o > hi) far = -1; continue; }
					float t0 = (lo - o) / d, t1 = (hi - o) / d;
					near = MathF.Max (near, MathF.Min (t0, t1));
					far = MathF.Min (far, MathF.Max (t0, t1));
				}
				bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
				if (near <= far && !inside && near <= hit.distance && (hit.collider == null || near < hit.distance)) {
					hit.distance = near;
					hit.collider = c;
					hit.point = origin + direction * near;
				}
			}
			return hit.collider != null;
		}
	}

	public class Rigidbody : Component, Moving
	{
		bool sleeping;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public void Sleep () { velocity = default; angularVelocity = default; sleeping = true; }
		// Mass 1, over one physics step.
		public void AddForce (float x, float y, float z) { velocity = velocity + new Vector3 (x, y, z) * 0.02f; sleeping = false; }

		void Moving.Move (float dt)
		{
			// Bodies fall and spin without colliding with anything and without drag, unlike Unity;
			// detectCollisions is never read.
			if (isKinematic || sleeping) return;
			velocity = velocity + new Vector3 (0, -9.81f, 0) * dt;
			transform.position = transform.position + velocity * dt;
			var w = angularVelocity * (dt * Mathf.Rad2Deg);
			transform.rotation = Quaternion.Euler (w) * transform.rotation;
		}
	}

	// Moves straight toward its destination, facing its way.
	public class NavMeshAgent : Behaviour, Moving
	{
		Vector3? destination;
		public float speed { get; set; } = 3.5f;
		public Vector3 velocity { get; private set; }
		public bool SetDestination (Vector3 target) { destination = target; return true; }

		void Moving.Move (float dt)
		{
			velocity = default;
			if (!enabled || destination == null || dt <= 0) return;
			var from = transform.position;
			var way = destination.Value - from;
			var step = way.magnitude <= speed * dt ? way : way.normalized * (speed * dt);
			transform.position = from + step;
			velocity = step * (1 / dt);
			// The turn happens at once, whereas Unity's agent turns at a limited angular speed.
			if (step.x * step.x + step.z * step.z > 1e-10f) transform.rotation = Quaternion.LookRotation (new Vector3 (step.x, 0, step.z));
		}
	}
}
