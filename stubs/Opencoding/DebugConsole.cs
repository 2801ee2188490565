// Stand-in for the Opencoding debug console window (Opencoding.Console.DebugConsole): headless, it
// only keeps whether the game wants it shown.
namespace Opencoding.Console
{
	public static class DebugConsole
	{
		public static bool IsVisible { get; set; }
	}
}
