using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public static class Utility
	{
		/// <summary>
		/// The name of the platform's folder of asset bundles (and of its manifest bundle).
		/// </summary>
		public static string GetPlatformName()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
					return "OSX";
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.LinuxEditor:
					return "Linux";
				default:
					return Application.platform.ToString();
			}
		}
	}
}
