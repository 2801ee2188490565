// Engine stand-in: UnityEngine.Random, one shared seedable generator (written from the project's callers).
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static readonly object s_Lock = new object();
		private static uint s0, s1, s2, s3;

		static Random() => InitState(Environment.TickCount);

		// The same seed gives the same sequence (xorshift128).
		public static void InitState(int seed)
		{
			lock (s_Lock)
			{
				unchecked
				{
					s0 = (uint)seed;
					s1 = s0 * 1812433253u + 1u;
					s2 = s1 * 1812433253u + 1u;
					s3 = s2 * 1812433253u + 1u;
					if ((s0 | s1 | s2 | s3) == 0)
						s3 = 1u;
				}
			}
		}

		private static uint NextUInt()
		{
			lock (s_Lock)
			{
				uint t = s0 ^ (s0 << 11);
				s0 = s1; s1 = s2; s2 = s3;
				s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
				return s3;
			}
		}

		// In [0, 1], both ends included.
		public static float value => (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFFu;

		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive) =>
			minInclusive + (maxInclusive - minInclusive) * value;

		// The upper end is excluded; min is returned when max <= min.
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive <= minInclusive)
				return minInclusive;
			return (int)(minInclusive + (long)(NextUInt() % (uint)((long)maxExclusive - minInclusive)));
		}
	}
}
