// Engine stand-in: UnityEngine.Mathf (written from the project's callers; float math, angles in degrees where named so).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;

		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		// Interpolates the short way round, in degrees.
		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);

		// Hermite ease-in/ease-out between from and to.
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static bool Approximately(float a, float b) =>
			Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);

		// 2D gradient noise, smooth and repeatable, in about 0..1.
		public static float PerlinNoise(float x, float y)
		{
			int xi = FloorToInt(x), yi = FloorToInt(y);
			float xf = x - xi, yf = y - yi;
			float u = Fade(xf), v = Fade(yf);
			float n00 = Grad(Hash(xi, yi), xf, yf);
			float n10 = Grad(Hash(xi + 1, yi), xf - 1f, yf);
			float n01 = Grad(Hash(xi, yi + 1), xf, yf - 1f);
			float n11 = Grad(Hash(xi + 1, yi + 1), xf - 1f, yf - 1f);
			float nx0 = n00 + (n10 - n00) * u;
			float nx1 = n01 + (n11 - n01) * u;
			float n = nx0 + (nx1 - nx0) * v;
			// Clamped here, so the result never leaves 0..1, while the engine's noise can land
			// slightly outside that range; the values need not match the engine's either, and at
			// whole-number x and y all four gradients give 0, so this returns exactly 0.5.
			return Clamp01(n * 0.5f + 0.5f);
		}

		private static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

		private static int Hash(int x, int y)
		{
			unchecked
			{
				uint h = (uint)x * 374761393u + (uint)y * 668265263u;
				h = (h ^ (h >> 13)) * 1274126177u;
				return (int)((h ^ (h >> 16)) & 7);
			}
		}

		private static float Grad(int hash, float x, float y)
		{
			switch (hash)
			{
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}
	}
}
