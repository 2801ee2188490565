using UnityEngine;

namespace ElroRia.Moonshots.CoreTracking
{
	/// <summary>
	/// The game's log: messages go to the engine's log; LogDebugOnly ones only in debug builds.
	/// </summary>
	public static class Debugger
	{
		public static void Log(string message)
		{
			Debug.Log(message);
		}

		public static void LogWarning(string message)
		{
			Debug.LogWarning(message);
		}

		public static void LogError(string message)
		{
			Debug.LogError(message);
		}

		public static void LogDebugOnly(DebuggingLogGroups group, string message)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log(string.Format("[{0}] {1}", group, message));
			}
		}
	}
}
