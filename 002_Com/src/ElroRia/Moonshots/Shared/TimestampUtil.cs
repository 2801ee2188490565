using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Timestamps in seconds since the Unix epoch (UTC), as the server sends them.
	/// </summary>
	public static class TimestampUtil
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static double CurrentTime
		{
			get { return (DateTime.UtcNow - Epoch).TotalSeconds; }
		}

		public static DateTime ConvertToDateTime(double timestamp)
		{
			return Epoch.AddSeconds(timestamp);
		}
	}
}
