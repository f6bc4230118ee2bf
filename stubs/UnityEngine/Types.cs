// Stand-in for the Unity engine (UnityEngine): the value types and the maths that the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up { get { return new Vector2 (0, 1); } }

		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }

		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		// Lands exactly on the target once it is within reach.
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
	}

	// A rotation about z alone, in degrees.
	public struct Quaternion
	{
		internal float z;

		public static Quaternion Euler (Vector3 euler) { return new Quaternion { z = euler.z }; }

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { z = a.z + b.z }; }

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double r = q.z * Math.PI / 180, cos = Math.Cos (r), sin = Math.Sin (r);
			return new Vector3 ((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)Math.PI / 180;

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }

		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }

		/// <summary>
		/// With no values this throws, as Enumerable.Min does on an empty sequence; Unity returns
		/// 0.
		/// </summary>
		public static float Min (params float[] values) { return System.Linq.Enumerable.Min (values); }

		public static float Abs (float f) { return Math.Abs (f); }

		public static float Ceil (float f) { return (float)Math.Ceiling (f); }

		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }

		public static int FloorToInt (float f) { return (int)Math.Floor (f); }

		public static float Cos (float f) { return (float)Math.Cos (f); }

		public static float Sin (float f) { return (float)Math.Sin (f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) { random = new System.Random (seed); }

		// Of ints the maximum is excluded, of floats both ends are included.
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }

		public static float Range (float min, float max) { return min + (max - min) * value; }

		public static float value { get { return random.Next (0, (1 << 24) + 1) / (float)(1 << 24); } }
	}
}
