// Stand-in for the Unity engine: Color and Color32.
using System;

namespace UnityEngine
{
	public partial struct Color : IEquatable<Color>
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		public static Color blue => new Color(0f, 0f, 1f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color cyan => new Color(0f, 1f, 1f, 1f);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);

		public static Color Lerp(Color a, Color b, float t) { t = Mathf.Clamp01(t); return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
		public static bool operator ==(Color lhs, Color rhs) => (Vector4)lhs == (Vector4)rhs;
		public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);

		public bool Equals(Color other) => r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
		public override bool Equals(object other) => other is Color c && Equals(c);
		public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public partial struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color32 Lerp(Color32 a, Color32 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}
		public static implicit operator Color32(Color c) => new Color32((byte)Math.Round(Mathf.Clamp01(c.r) * 255f), (byte)Math.Round(Mathf.Clamp01(c.g) * 255f), (byte)Math.Round(Mathf.Clamp01(c.b) * 255f), (byte)Math.Round(Mathf.Clamp01(c.a) * 255f));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public partial struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
		public static bool operator ==(Vector4 lhs, Vector4 rhs) { Vector4 d = lhs - rhs; return d.x * d.x + d.y * d.y + d.z * d.z + d.w * d.w < 9.9999994E-11f; }
		public static bool operator !=(Vector4 lhs, Vector4 rhs) => !(lhs == rhs);
		public override bool Equals(object other) => other is Vector4 v && x == v.x && y == v.y && z == v.z && w == v.w;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
