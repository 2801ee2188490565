// Engine stand-in: UnityEngine.Screen; no display here: the size and density are settings the host may change (written from the project's callers).
namespace UnityEngine
{
	public static class Screen
	{
		// A phone held upright, as the game is laid out for.
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 160f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
