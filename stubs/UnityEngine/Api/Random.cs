// Stand-in for the Unity engine: Random, a seedable xorshift128 generator.
using System;

namespace UnityEngine
{
	public static partial class Random
	{
		public struct State { internal uint s0, s1, s2, s3; }

		static State s_State = Seeded(Environment.TickCount);

		static State Seeded(int seed)
		{
			State st;
			st.s0 = (uint)seed;
			st.s1 = st.s0 * 1812433253u + 1u;
			st.s2 = st.s1 * 1812433253u + 1u;
			st.s3 = st.s2 * 1812433253u + 1u;
			return st;
		}
		static uint Next()
		{
			uint t = s_State.s0 ^ (s_State.s0 << 11);
			s_State.s0 = s_State.s1; s_State.s1 = s_State.s2; s_State.s2 = s_State.s3;
			s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
			return s_State.s3;
		}

		public static void InitState(int seed) { s_State = Seeded(seed); }

		// [0, 1] inclusive, as Unity's.
		public static float value => (Next() & 0x7FFFFFu) / 8388607f;
		public static float Range(float min, float max) => min + (max - min) * value;
		// max exclusive (max returned when min == max).
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (max < min) { int t = min; min = max; max = t; return max - (int)(Next() % (uint)(max - min)); }
			return min + (int)(Next() % (uint)(max - min));
		}
		public static Vector2 insideUnitCircle
		{
			get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
	}
}
