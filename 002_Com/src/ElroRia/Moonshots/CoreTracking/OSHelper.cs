namespace ElroRia.Moonshots.CoreTracking
{
	using System;

	/// <summary>
	/// The operating system and its version, as monitoring reports them.
	/// </summary>
	public static class OSHelper
	{
		public static string OS
		{
			get { return TrackingInfoHelper.PlatformType().ToString(); }
		}

		public static string Version
		{
			get { return Environment.OSVersion.Version.ToString(); }
		}
	}
}
