namespace ElroRia.Moonshots.CoreTracking
{
	/// <summary>
	/// The platform the game runs on, as tracking reports it. Unknown is any other platform.
	/// </summary>
	public enum PlatformType
	{
		Unknown,
		Android,
		Ios,
		Windows,
		MacIntel
	}
}
