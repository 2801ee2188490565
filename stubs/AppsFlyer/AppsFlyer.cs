// Stand-in for the AppsFlyer SDK's C# entry point, which the project keeps in its own shared
// namespace: no attribution service is reached; each call is recorded, in order, with its
// arguments, and events are refused until the SDK is initialized with a dev key.
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	public static class AppsFlyer
	{
		/// <summary>Every call made on the SDK: the method name and its arguments.</summary>
		public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

		public static string DevKey { get; private set; }

		public static string AppId { get; private set; }

		public static string CustomerUserId { get; private set; }

		public static bool IsDebug { get; private set; }

		/// <summary>The events tracked since initialization: name and parameters.</summary>
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> TrackedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static void init(string devKey, string callbackObjectName)
		{
			Record("init", devKey, callbackObjectName);
			DevKey = devKey;
		}

		public static void setAppID(string appId)
		{
			Record("setAppID", appId);
			AppId = appId;
		}

		public static void setIsDebug(bool isDebug)
		{
			Record("setIsDebug", isDebug);
			IsDebug = isDebug;
		}

		public static void setCustomerUserID(string customerUserId)
		{
			Record("setCustomerUserID", customerUserId);
			CustomerUserId = customerUserId;
		}

		public static void trackAppLaunch()
		{
			Record("trackAppLaunch");
			Track("af_app_launch", new Dictionary<string, string>());
		}

		public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
		{
			Record("trackRichEvent", eventName, eventValues);
			Track(eventName, eventValues);
		}

		public static void Reset()
		{
			Calls.Clear();
			TrackedEvents.Clear();
			DevKey = AppId = CustomerUserId = null;
			IsDebug = false;
		}

		private static void Track(string eventName, Dictionary<string, string> eventValues)
		{
			if (!string.IsNullOrEmpty(DevKey))
			{
				TrackedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
			}
		}

		private static void Record(string method, params object[] arguments)
		{
			Calls.Add(new KeyValuePair<string, object[]>(method, arguments));
		}
	}
}
