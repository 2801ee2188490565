// Engine stand-in: UnityEngine.Caching, the downloaded asset bundle cache (written from the project's callers).
using System.IO;

namespace UnityEngine
{
	public static class Caching
	{
		private static int s_ExpirationDelay = 12960000;

		// Seconds an unused cached bundle is kept (1 .. 150 days, as the engine clamps it).
		public static int expirationDelay
		{
			get => s_ExpirationDelay;
			set => s_ExpirationDelay = Mathf.Clamp(value, 1, 12960000);
		}

		// Folder the bundle downloads are cached in; set by the engine's download code, null when there is none.
		internal static string cachePath;

		// Deletes every cached bundle; true when the cache is empty afterwards.
		public static bool CleanCache()
		{
			string path = cachePath;
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
				return true;
			try
			{
				foreach (string file in Directory.GetFiles(path))
					File.Delete(file);
				foreach (string dir in Directory.GetDirectories(path))
					Directory.Delete(dir, true);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
