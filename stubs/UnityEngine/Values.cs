// Plain stand-in for Unity's engine API, written from the scripts' calls: value types and maths.
using System;

// Unity ships Boo.Lang; healTarget names it. A namespace needs a type to be seen.
namespace Boo.Lang { static class Placeholder { } }

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		internal Vector3 normalized => magnitude > 1e-6f ? this * (1 / magnitude) : new Vector3 ();
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);
		internal static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		static Quaternion Axis (Vector3 axis, float degrees)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (h));
		}
		// Z first, then X, then Y.
		public static Quaternion Euler (float x, float y, float z) => Axis (Vector3.up, y) * Axis (new Vector3 (1, 0, 0), x) * Axis (Vector3.forward, z);
		internal static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		internal static Quaternion LookRotation (Vector3 f) => Euler (MathF.Atan2 (-f.y, MathF.Sqrt (f.x * f.x + f.z * f.z)) * Mathf.Rad2Deg, MathF.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
		internal static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		internal Vector3 eulerAngles {
			get {
				float r02 = 2 * (x * z + w * y), r12 = 2 * (y * z - w * x), r22 = 1 - 2 * (x * x + y * y);
				float r10 = 2 * (x * y + w * z), r11 = 1 - 2 * (x * x + z * z);
				float pitch = MathF.Asin (Math.Clamp (-r12, -1, 1)), yaw, roll = 0;
				if (MathF.Abs (r12) < 0.99999f) {
					yaw = MathF.Atan2 (r02, r22);
					roll = MathF.Atan2 (r10, r11);
				} else yaw = MathF.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				return new Vector3 (Wrap (pitch), Wrap (yaw), Wrap (roll));
			}
		}
		static float Wrap (float radians) { float d = radians * Mathf.Rad2Deg % 360; return d < 0 ? d + 360 : d; }
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f, 1);
		internal static Color white => new Color (1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains (float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
		public override string ToString () => FormattableString.Invariant ($"({x:0}, {y:0}, {width:0}, {height:0})");
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
		internal Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		internal float distance;
	}

	public struct LayerMask
	{
		public int value { get; set; }
	}

	public static class Mathf
	{
		internal const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		internal static float Clamp01 (float t) => Math.Clamp (t, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float MoveTowards (float current, float target, float maxDelta) =>
			MathF.Abs (target - current) <= maxDelta ? target : current + MathF.Sign (target - current) * maxDelta;
		public static float DeltaAngle (float current, float target)
		{
			float d = ((target - current) % 360 + 360) % 360;
			return d > 180 ? d - 360 : d;
		}
		public static float MoveTowardsAngle (float current, float target, float maxDelta)
		{
			float d = DeltaAngle (current, target);
			return -maxDelta < d && d < maxDelta ? target : MoveTowards (current, current + d, maxDelta);
		}
		public static float Round (float f) => MathF.Round (f);
		public static int RoundToInt (float f) => (int)MathF.Round (f);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed makes every run draw the same numbers, unlike Unity, which seeds
		/// differently on each run.
		/// </summary>
		internal static System.Random source = new System.Random (1);
		/// <summary>
		/// max itself is never returned here, since NextDouble stays below 1, whereas Unity's float
		/// Range includes it.
		/// </summary>
		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);
		public static int Range (int min, int max) => min < max ? source.Next (min, max) : min;
	}
}
