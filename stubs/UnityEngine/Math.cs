// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Color, Color32,
// Rect, Bounds): only the members the scripts use. Quaternion keeps the turn about z alone.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized {
			get {
				float length = (float)Math.Sqrt(sqrMagnitude);
				return length > 1e-5f ? this / length : zero;
			}
		}

		public void Normalize() {
			this = normalized;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a - b).sqrMagnitude);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a) {
			return a * d;
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			// Equals uses the approximate == here, unlike Unity, whose Equals compares each
			// component exactly.
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Degrees about z.
		/// </summary>
		public float z;

		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>
		/// Euler keeps only euler.z, unlike Unity, which builds a rotation from all three angles.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { z = euler.z };
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			// Only the difference of the two vectors' angles in the xy plane is kept, in degrees
			// and not wrapped into ±180, where Unity gives a full 3D rotation.
			return new Quaternion { z = (float)((Math.Atan2(to.y, to.x) - Math.Atan2(from.y, from.x)) * 180 / Math.PI) };
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float)Math.Cos(f);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect {
		public float width;
	}

	public struct Bounds {
		public Vector3 extents;
	}
}
