// Stand-in for the Unity engine: Vector2, real maths.
using System;

namespace UnityEngine
{
	public partial struct Vector2 : IEquatable<Vector2>
	{
		public const float kEpsilon = 1E-05f;
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);
		public static Vector2 right => new Vector2(1f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public float sqrMagnitude => x * x + y * y;
		public Vector2 normalized { get { float m = magnitude; return m > kEpsilon ? this / m : zero; } }

		public void Normalize() { this = normalized; }

		public static float Dot(Vector2 lhs, Vector2 rhs) => lhs.x * rhs.x + lhs.y * rhs.y;
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static float Angle(Vector2 from, Vector2 to)
		{
			float den = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (den < 1E-15f) return 0f;
			return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / den, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 lhs, Vector2 rhs) => (lhs - rhs).sqrMagnitude < 9.9999994E-11f;
		public static bool operator !=(Vector2 lhs, Vector2 rhs) => !(lhs == rhs);

		public bool Equals(Vector2 other) => x == other.x && y == other.y;
		public override bool Equals(object other) => other is Vector2 v && Equals(v);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
		public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
	}
}
