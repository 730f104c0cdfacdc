// Stand-in for the Unity engine: Rect, Bounds, Ray, LayerMask, real maths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct Rect : IEquatable<Rect>
	{
		float m_X, m_Y, m_Width, m_Height;
		public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

		public float x { get => m_X; set => m_X = value; }
		public float y { get => m_Y; set => m_Y = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public float xMin { get => m_X; set { float old = xMax; m_X = value; m_Width = old - m_X; } }
		public float yMin { get => m_Y; set { float old = yMax; m_Y = value; m_Height = old - m_Y; } }
		public float xMax { get => m_Width + m_X; set => m_Width = value - m_X; }
		public float yMax { get => m_Height + m_Y; set => m_Height = value - m_Y; }

		public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		public bool Contains(Vector3 point) => Contains(new Vector2(point.x, point.y));

		public static bool operator ==(Rect a, Rect b) => a.m_X == b.m_X && a.m_Y == b.m_Y && a.m_Width == b.m_Width && a.m_Height == b.m_Height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public bool Equals(Rect other) => this == other;
		public override bool Equals(object other) => other is Rect r && this == r;
		public override int GetHashCode() => m_X.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_Y.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
		public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_X, m_Y, m_Width, m_Height);
	}

	public partial struct Bounds
	{
		Vector3 m_Center, m_Extents;
		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
		public Vector3 extents { get => m_Extents; set => m_Extents = value; }
		public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
		public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }
		public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }

		// Slab test; distance along the ray to the entry point (0 when the origin is inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tmin = 0f, tmax = float.MaxValue;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-8f) { if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; } continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { distance = 0f; return false; }
			}
			distance = tmin;
			return true;
		}
		public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
	}

	public partial struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
	}

	public partial struct LayerMask
	{
		int m_Mask;
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
		};
		public int value { get => m_Mask; set => m_Mask = value; }
		// Layers not in the table above get the next free user slot (8..31), the same one on every ask.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_Layers)
			{
				if (s_Layers.TryGetValue(layerName, out int l)) return l;
				// Unity returns -1 for any name that is not defined in the project's layer
				// settings. Here the table starts with five entries, so the first new name gets 8
				// + 5 - 5 = 8 and the next gets 9. Once layer 31 is taken, every further new name
				// gets -1.
				int next = 8 + s_Layers.Count - 5;
				if (next > 31) return -1;
				s_Layers[layerName] = next;
				return next;
			}
		}
	}
}
