using System;
using System.Globalization;
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.CoreTracking
{
	/// <summary>
	/// Device, locale and account facts that tracking and the login requests send. Languages and
	/// countries are two-letter ISO codes ("en", "US"); the game language is the localization
	/// system's culture (e.g. "en-US").
	/// </summary>
	public static class TrackingInfoHelper
	{
		private const string ACCOUNT_HASH_KEY = "TrackingAccountHash";

		private static readonly System.Random _random = new System.Random();

		private static string _accountHash;

		/// <summary>
		/// The managed heap in bytes (the runtime heap, as on Android its Dalvik heap).
		/// </summary>
		public static long DavlikHeapSize
		{
			get { return GC.GetTotalMemory(false); }
		}

		/// <summary>
		/// The protocol knows no client kind but the unknown one.
		/// </summary>
		public static ClientType GetDeviceType()
		{
			return ClientType.UNKNOWN_CLIENT;
		}

		public static PlatformType PlatformType()
		{
			if (OperatingSystem.IsAndroid())
			{
				return CoreTracking.PlatformType.Android;
			}
			if (OperatingSystem.IsIOS())
			{
				return CoreTracking.PlatformType.Ios;
			}
			if (OperatingSystem.IsWindows())
			{
				return CoreTracking.PlatformType.Windows;
			}
			if (OperatingSystem.IsMacOS())
			{
				return CoreTracking.PlatformType.MacIntel;
			}
			return CoreTracking.PlatformType.Unknown;
		}

		public static string SystemLanguage()
		{
			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// May throw where the machine's culture names no region.
		/// </summary>
		public static string GetCountry()
		{
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}

		/// <summary>
		/// The language the game shows; the system language while no localization system has one.
		/// </summary>
		public static string GameLanguage()
		{
			var localization = Systems.Get<LocalizationSystem>();
			if (localization == null || string.IsNullOrEmpty(localization.CurrentLanguage))
			{
				return SystemLanguage();
			}
			return localization.CurrentLanguage;
		}

		public static string GetConnectionType()
		{
			return Application.internetReachability.ToString();
		}

		/// <summary>
		/// Minutes the local time is ahead of UTC.
		/// </summary>
		public static int UtcOffset()
		{
			return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
		}

		public static int GetRandomSessionId()
		{
			return _random.Next();
		}

		/// <summary>
		/// A random hash made once and kept in the save, so tracking sees one account across
		/// sessions until it is regenerated.
		/// </summary>
		public static string AccountHash()
		{
			if (string.IsNullOrEmpty(_accountHash))
			{
				var save = Systems.Get<ISave>();
				if (save == null || !save.Load(ACCOUNT_HASH_KEY, ref _accountHash) || string.IsNullOrEmpty(_accountHash))
				{
					RegenerateAccountHash();
				}
			}
			return _accountHash;
		}

		/// <summary>
		/// Makes a new hash, for when another account signs in on this device.
		/// </summary>
		public static void RegenerateAccountHash()
		{
			_accountHash = Guid.NewGuid().ToString("N");
			var save = Systems.Get<ISave>();
			if (save != null)
			{
				save.Save(ACCOUNT_HASH_KEY, _accountHash);
			}
		}
	}
}
