using UnityEngine;

namespace ElroRia.Moonshots
{
	/// <summary>
	/// Reports an expectation the code found broken; the caller goes on without what was missing.
	/// </summary>
	public static class Expect
	{
		public static void Fail(string message)
		{
			Debug.LogError(message);
		}
	}
}
