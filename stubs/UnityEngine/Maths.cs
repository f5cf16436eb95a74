// Stand-in for the Unity engine, not the engine itself: the vectors, rotations, maths and time that the
// game's scripts use, with only the members they call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized {
			get {
				float length = Length (this);
				return length > 1e-5f ? this * (1 / length) : new Vector3 ();
			}
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return Length (a - b);
		}

		static float Length (Vector3 v)
		{
			return MathF.Sqrt (v.x * v.x + v.y * v.y + v.z * v.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return $"({x:0.00}, {y:0.00}, {z:0.00})";
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Vector4 (Vector3 v)
		{
			return new Vector4 (v.x, v.y, v.z, 0);
		}

		public override string ToString ()
		{
			return $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees, turned in Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return Multiply (Multiply (Turn (y, 0, 1, 0), Turn (x, 1, 0, 0)), Turn (z, 0, 0, 1));
		}

		// Looks along the direction, with up along +y.
		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = forward.normalized;
			return Euler (-MathF.Asin (f.y) * 180 / MathF.PI, MathF.Atan2 (f.x, f.z) * 180 / MathF.PI, 0);
		}

		// Takes the shorter way round, with t clamped to 0..1, and normalises the result.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			var q = new Quaternion (a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float length = MathF.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var p = Multiply (Multiply (q, new Quaternion (v.x, v.y, v.z, 0)), new Quaternion (-q.x, -q.y, -q.z, q.w));
			return new Vector3 (p.x, p.y, p.z);
		}

		static Quaternion Turn (float degrees, float x, float y, float z)
		{
			float half = degrees * MathF.PI / 360;
			return new Quaternion (x * MathF.Sin (half), y * MathF.Sin (half), z * MathF.Sin (half), MathF.Cos (half));
		}

		static Quaternion Multiply (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                       a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                       a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                       a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf
	{
		public static float Repeat (float t, float length)
		{
			return Math.Clamp (t - MathF.Floor (t / length) * length, 0, length);
		}

		public static float PingPong (float t, float length)
		{
			return length - MathF.Abs (Repeat (t, length * 2) - length);
		}
	}

	/// <summary>
	/// Unlike Unity, where deltaTime is the measured length of the last frame, every frame here is
	/// the same length. At timeScale 1, n frames advance Time.time by 0.02·n, so 50 frames make 1
	/// s.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1;

		// A fixed frame of 0.02 s, scaled by timeScale.
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}
}
