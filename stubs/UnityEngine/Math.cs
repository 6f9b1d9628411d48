// Unity engine stand-in: the value types with real arithmetic, only the members the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		/// <summary>
		/// Prints at most two decimals and drops trailing zeros, so (1.5, 2), while Unity prints
		/// fixed decimals.
		/// </summary>
		public override string ToString () { return $"({x:0.##}, {y:0.##})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp (t, 0, 1); return a + (b - a) * t; }
		/// <summary>
		/// Same format as Vector2, such as (0, -15, 0), while Unity shows fixed decimals.
		/// </summary>
		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Degrees, applied z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			Quaternion Axis (float deg, float ax, float ay, float az)
			{
				double h = deg * Math.PI / 360;
				float s = (float)Math.Sin (h);
				return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
			}
			return Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		}

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			float dot = Dot (a, b);
			if (dot < 0) { b = new Quaternion (-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				double angle = Math.Acos (dot), sin = Math.Sin (angle);
				wa = (float)(Math.Sin ((1 - t) * angle) / sin);
				wb = (float)(Math.Sin (t * angle) / sin);
			}
			var q = new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt (Dot (q, q));
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
		/// <summary>
		/// Trailing zeros are dropped, so RGBA(1, 1, 1, 0), while Unity prints three fixed
		/// decimals.
		/// </summary>
		public override string ToString () { return $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		/// <summary>
		/// C#'s % keeps t's sign, so negative t differs from Unity, which wraps t first: t = -1
		/// with length 2 gives -1 here and 1 in Unity.
		/// </summary>
		public static float PingPong (float t, float length) { t %= 2 * length; return length - Math.Abs (t - length); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
	}
}
