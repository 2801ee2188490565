namespace ElroRia.Moonshots.Shared
{
	public class Constants
	{
		public static class Environment
		{
			/// <summary>
			/// The line break of the game's texts, the same on every platform.
			/// </summary>
			public const string NewLine = "\n";
		}
	}
}
