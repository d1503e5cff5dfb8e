// A plain stand-in for the Unity engine (not rebuilt): vectors, rotations and maths,
// with only the members that the game's scripts, the host (example/) and the tests call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		// In degrees; 0 where either vector is zero.
		public static float Angle (Vector3 from, Vector3 to) {
			float m = from.magnitude * to.magnitude;
			if (m == 0) return 0;
			return (float)Math.Acos (Mathf.Clamp ((from.x * to.x + from.y * to.y + from.z * to.z) / m, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
	}

	// Euler angles in degrees, applied z, then x, then y, as in Unity.
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Euler (float x, float y, float z) {
			float h = Mathf.Deg2Rad / 2;
			return new Quaternion (0, Mathf.Sin (y * h), 0, Mathf.Cos (y * h)) * new Quaternion (Mathf.Sin (x * h), 0, 0, Mathf.Cos (x * h))
				* new Quaternion (0, 0, Mathf.Sin (z * h), Mathf.Cos (z * h));
		}
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin (Mathf.Clamp (2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Mathf.Repeat (ex * Mathf.Rad2Deg, 360), Mathf.Repeat (ey * Mathf.Rad2Deg, 360), Mathf.Repeat (ez * Mathf.Rad2Deg, 360));
			}
		}
		// Faces along forward, kept upright.
		public static Quaternion LookRotation (Vector3 forward) {
			return Euler (-(float)Math.Atan2 (forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) * Mathf.Rad2Deg,
				(float)Math.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, 0);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Abs (int i) { return Math.Abs (i); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		public static float LerpAngle (float a, float b, float t) {
			float d = Repeat (b - a, 360);
			return Lerp (a, a + (d > 180 ? d - 360 : d), t);
		}
		/// <summary>
		/// Unity clamps this result to between 0 and length; this stub returns the raw remainder,
		/// which float rounding can make equal to length itself.
		/// </summary>
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
		// Halves go to the even number, as in Unity.
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Random {
		static System.Random rng = new System.Random ();
		// The top is excluded.
		public static int Range (int min, int max) { return rng.Next (min, max); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
