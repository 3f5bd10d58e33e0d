// Stand-in for the Unity engine: vectors, rotations, colours, rectangles, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>
	/// Only rotations about Z are used by the game; the angle is kept as such.
	/// </summary>
	public struct Quaternion
	{
		public float zAngle;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			// Only the sign of axis.z is used and its x and y are ignored, with a z of 0 counting
			// as positive, whereas Unity builds a full quaternion from an axis in any direction.
			return new Quaternion { zAngle = axis.z < 0 ? -angle : angle };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:F0},{1:F0},{2:F0},{3:F0}]", x, y, width, height); }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>
		/// 2D test: z is ignored, as the game's sprites and colliders all lie in one plane.
		/// </summary>
		public bool Contains(Vector3 point)
		{
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>
		/// As in Unity, the int form excludes max and the float form includes it.
		/// </summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static float Range(float min, float max) { return min + (max - min) * (float)generator.NextDouble(); }
	}
}
