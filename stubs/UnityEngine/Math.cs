// Stands in for the Unity engine: its vector, rotation and random math, handed to System.Numerics.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Point or direction in space: x right, y up, z forward.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal System.Numerics.Vector3 N { get { return new System.Numerics.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return N.Length(); } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return System.Numerics.Vector3.Distance(a.N, b.N);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			float distance = way.magnitude;
			if(distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + way / distance * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.N * f); }
		public static Vector3 operator /(Vector3 v, float f) { return new Vector3(v.N / f); }

		// Equal when closer than the engine's tolerance.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a.N - b.N).LengthSquared() < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return N.GetHashCode(); }

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// Point or offset on the screen, in pixels.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator /(Vector2 v, float f) { return new Vector2(v.x / f, v.y / f); }
	}

	/// <summary>
	/// Rotation; Euler angles apply z, then x, then y, as the engine's do.
	/// </summary>
	public struct Quaternion
	{
		internal System.Numerics.Quaternion q;

		internal Quaternion(System.Numerics.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			// Yaw, pitch, roll here is y about y, x about x, z about z, applied z first.
			return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(System.Numerics.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
		}

		internal static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q));
		}

		// Read back from where the axes point, each angle in 0..360.
		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * new Vector3(0, 0, 1);
				Vector3 right = this * new Vector3(1, 0, 0);
				Vector3 up = this * Vector3.up;
				return new Vector3(Degrees(MathF.Asin(Mathf.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		static float Degrees(float radians)
		{
			float degrees = radians / Mathf.Deg2Rad % 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion r, Vector3 v) { return new Vector3(System.Numerics.Vector3.Transform(v.N, r.q)); }
	}

	/// <summary>
	/// Float helpers.
	/// </summary>
	public static class Mathf
	{
		internal const float Deg2Rad = MathF.PI / 180;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		// The shortest turn from current to target, in -180..180.
		public static float DeltaAngle(float current, float target) { return ((target - current) % 360 + 540) % 360 - 180; }
		// Zero counts as positive, as the engine's does.
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	/// <summary>
	/// Random numbers: floats may land on either end, ints never reach the top.
	/// </summary>
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		public static float Range(float min, float max)
		{
			return min + (max - min) * generator.Next(0x1000001) / 0x1000000;
		}

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// Screen area in GUI coordinates, from the top left.
	/// </summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
