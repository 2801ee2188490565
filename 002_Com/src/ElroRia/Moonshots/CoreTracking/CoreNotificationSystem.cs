namespace ElroRia.Moonshots.CoreTracking
{
	using PushNotifications;
	using ElroRia.Moonshots.Shared;

	/// <summary>
	/// The device side of notifications: push registration of the logged-in player (alias: the
	/// player id; tags: e.g. the game language) and the local notifications the game schedules.
	/// </summary>
	public class CoreNotificationSystem : MoonshotsMonoBehaviour, ISystem
	{
		public virtual void AwakeSystem()
		{
		}

		public virtual void PostAwakeSystem()
		{
		}

		public void RegisterForPushNotifications(string userId, string[] tags)
		{
			string token = NativeNotifications.Register(userId, tags);
			Debugger.Log("Registered for push notifications: " + userId + " (" + token + ")");
		}

		/// <summary>
		/// Drops the device's registration and registers again, e.g. with new tags.
		/// </summary>
		public void ReregisterForPushNotifications(string userId, string[] tags)
		{
			NativeNotifications.Unregister();
			RegisterForPushNotifications(userId, tags);
		}

		/// <summary>
		/// Schedules a local notification at fireTime (a timestamp in seconds); one with the same
		/// id replaces the pending one.
		/// </summary>
		public void LocalNotification(string title, string body, long fireTime, int notificationId, bool repeat)
		{
			NativeNotifications.Schedule(notificationId, title, body, fireTime, repeat);
		}

		public void CancelLocalNotification(int notificationId)
		{
			NativeNotifications.Cancel(notificationId);
		}
	}
}
