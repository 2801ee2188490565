// Engine stand-in: UnityEngine.Application: the app's settings and folders (set by the host
// through Engine), the log event, and the requests the app makes of the device (OpenURL, Quit),
// which are recorded for the host.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static string dataPath => Engine.DataPath;
		public static string persistentDataPath => Engine.PersistentDataPath;
		public static string streamingAssetsPath => Engine.StreamingAssetsPath;
		public static string absoluteURL => "file://" + Engine.DataPath;

		public static string version => Engine.Version;
		public static string identifier => Engine.Identifier;

		public static bool isPlaying => Engine.IsPlaying;
		public static bool isEditor => false;
		public static bool isWebPlayer => false;
		public static bool isMobilePlatform => Engine.IsMobilePlatform;
		public static bool isConsolePlatform => false;

		public static NetworkReachability internetReachability => Engine.InternetReachability;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		public static void OpenURL(string url)
		{
			lock (Engine.OpenedUrls)
				Engine.OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void CaptureScreenshot(string filename) => Debug.Log("CaptureScreenshot: " + filename + " (no screen)");

		public static void CaptureScreenshot(string filename, int superSize) => CaptureScreenshot(filename);

		public static void Quit() => Engine.RequestQuit();

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			// As in the engine, a log callback that throws does not break the code that logged.
			try
			{
				logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
				logMessageReceived?.Invoke(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Exception in a log callback: " + e);
			}
		}
	}
}
