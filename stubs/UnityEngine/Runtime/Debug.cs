// Engine stand-in: UnityEngine.Debug: writes to the console and raises
// Application.logMessageReceived, as the engine's log does.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Settable here and true by default; in Unity it is read-only, true in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get; set; } = true;

		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception, exception?.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);

		public static void LogAssertion(object message) => Write(LogType.Assert, message);

		/// <summary>
		/// These do nothing here; Unity draws the ray as a line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		static void Write(LogType type, object message, string stackTrace = null)
		{
			string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
			string line = type == LogType.Log ? text : type + ": " + text;
			if (type == LogType.Exception)
				Console.Error.WriteLine(line + Environment.NewLine + stackTrace);
			else if (type == LogType.Error || type == LogType.Assert)
				Console.Error.WriteLine(line);
			else
				Console.WriteLine(line);
			Application.RaiseLog(text, stackTrace ?? "", type);
		}
	}
}
