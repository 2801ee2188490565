// Stand-in for the device's native notifications plug-in (push registration with the push backend
// and local notifications on the device): no backend is reached; the registration and the
// scheduled notifications are held here, where a host or test can read them, and each scheduled
// notification is written to the log.
using System;
using System.Collections.Generic;

namespace PushNotifications
{
	public static class NativeNotifications
	{
		public class Registration
		{
			public string Alias;
			public string[] Tags;
			public string Token;
		}

		public class LocalNotification
		{
			public int Id;
			public string Title;
			public string Message;
			public long FireTime;
			public bool Repeat;
		}

		private static int _tokens;

		/// <summary>The device's current push registration, or null.</summary>
		public static Registration Current { get; private set; }

		/// <summary>The pending local notifications by id.</summary>
		public static readonly Dictionary<int, LocalNotification> Scheduled = new Dictionary<int, LocalNotification>();

		/// <summary>Registers the device under the alias and tags; returns the device token.</summary>
		public static string Register(string alias, string[] tags)
		{
			Current = new Registration { Alias = alias, Tags = tags, Token = "device-token-" + (++_tokens) };
			return Current.Token;
		}

		public static void Unregister()
		{
			Current = null;
		}

		/// <summary>A notification with the id of a pending one replaces it.</summary>
		public static void Schedule(int id, string title, string message, long fireTime, bool repeat)
		{
			Scheduled[id] = new LocalNotification { Id = id, Title = title, Message = message, FireTime = fireTime, Repeat = repeat };
			// Written to the log as the device would show it, and when.
			Console.WriteLine("Local notification " + id + " at " + DateTimeOffset.FromUnixTimeSeconds(fireTime).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss") + " UTC: " + title + " / " + message);
		}

		public static void Cancel(int id)
		{
			Scheduled.Remove(id);
		}

		public static void Reset()
		{
			Current = null;
			Scheduled.Clear();
		}
	}
}
