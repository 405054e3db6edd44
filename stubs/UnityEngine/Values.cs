// Stand-in for the Unity engine's value types and small helpers (vectors, colours, Mathf, Random,
// enums). Not Unity's code: only the members the scripts in src/ call.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Value types and helpers, with only the members the scripts call.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		/// <summary>
		/// Unlike Unity, which prints one decimal place, this prints up to two decimals with
		/// trailing zeros dropped, as in (0, 11, -10).
		/// </summary>
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	// Kept as euler angles: the scripts read localRotation.eulerAngles and turn objects with Rotate.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color p, Color q, float t) {
			t = Mathf.Clamp01(t);
			return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
		}
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Abs(int v) => Math.Abs(v);
		public static float Abs(float v) => Math.Abs(v);
		public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random {
		internal static System.Random rng = new System.Random();
		public static float value => (float)rng.NextDouble();
		// The int form leaves out max, the float form may give it, as in Unity.
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static implicit operator int(LayerMask m) => m.value;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public struct JointLimits {
		public float min, max, minBounce, maxBounce;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Unlike Unity's KeyCode, only these six names exist, numbered 0 to 5, so Enum.Parse rejects
	/// any other key name.
	/// </summary>
	public enum KeyCode { W, UpArrow, Alpha1, Alpha2, M, R }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum WrapMode { Default, Once, Loop }
	public enum PlayMode { StopSameLayer, StopAll }
}
