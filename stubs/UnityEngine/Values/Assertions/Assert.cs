// Engine stand-in: UnityEngine.Assertions.Assert (written from the project's callers).
// As in the engine, the calls exist only in builds that define UNITY_ASSERTIONS.
using System.Diagnostics;

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		[Conditional("UNITY_ASSERTIONS")]
		public static void IsTrue(bool condition) => IsTrue(condition, null);

		[Conditional("UNITY_ASSERTIONS")]
		public static void IsTrue(bool condition, string message)
		{
			if (!condition)
				Fail("Value was False", message);
		}

		[Conditional("UNITY_ASSERTIONS")]
		public static void IsNull(object value) => IsNull(value, null);

		[Conditional("UNITY_ASSERTIONS")]
		public static void IsNull(object value, string message)
		{
			// An engine object that was destroyed counts as null.
			if (value is Object o ? o != null : value != null)
				Fail("Value was not Null", message);
		}

		private static void Fail(string failure, string message)
		{
			// Reported through the log (as an assert), the run goes on.
			Debug.LogAssertion("Assertion failure. " + failure + (message != null ? "\n" + message : ""));
		}
	}
}
