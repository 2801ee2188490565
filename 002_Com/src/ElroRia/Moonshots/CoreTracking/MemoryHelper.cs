namespace ElroRia.Moonshots.CoreTracking
{
	using System;

	/// <summary>
	/// The device's memory in megabytes: what the process uses, and the total and free memory the
	/// runtime sees.
	/// </summary>
	public static class MemoryHelper
	{
		private const long MEGABYTE = 1024 * 1024;

		public struct meminf
		{
			public int memtotal;
			public int memfree;
			public int memused;
		}

		public static meminf GetMemInfo()
		{
			var info = new meminf();
			info.memtotal = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / MEGABYTE);
			info.memused = (int)(Environment.WorkingSet / MEGABYTE);
			info.memfree = Math.Max(0, info.memtotal - info.memused);
			return info;
		}
	}
}
