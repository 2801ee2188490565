// Engine stand-in: UnityEngine.Assertions.Comparers.FloatComparer (written from the project's callers).
using System;

namespace UnityEngine.Assertions.Comparers
{
	public class FloatComparer
	{
		public const float kEpsilon = 1e-5f;

		// Equal when they differ by no more than error.
		public static bool AreEqual(float expected, float actual, float error) => Math.Abs(actual - expected) <= error;
	}
}
