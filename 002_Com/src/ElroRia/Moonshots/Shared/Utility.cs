namespace ElroRia.Moonshots.Shared
{
	public static class Utility
	{
		/// <summary>
		/// The name of the build platform's folder of asset bundles (and of its manifest bundle),
		/// as the platform's compile symbol gives it; builds for a desktop use "Standalone".
		/// </summary>
		public static string GetPlatformName()
		{
#if UNITY_ANDROID
			return "Android";
#elif UNITY_IOS
			return "iOS";
#else
			return "Standalone";
#endif
		}
	}
}
