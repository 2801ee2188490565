/*
 * Game event that asks for a notification by its balancing id. It carries body format arguments,
 * an icon id (empty with the first constructor) and an optional extra payload set fluently.
 */
namespace ElroRia.Moonshots.Millenium.Notifications
{
	using Shared;

	public class NotificationEvent : GameEvent
	{
		public NotificationEvent(int notificationWodId, params object[] descriptionFormatArgs)
		{
			NotificationWodId = notificationWodId;
			Icon = string.Empty;
			DescriptionFormatArgs = descriptionFormatArgs;
		}

		public NotificationEvent(string icon, int notificationWodId, params object[] descriptionFormatArgs)
		{
			NotificationWodId = notificationWodId;
			Icon = icon;
			DescriptionFormatArgs = descriptionFormatArgs;
		}

		public int NotificationWodId
		{
			get;
			private set;
		}

		public object[] DescriptionFormatArgs
		{
			get;
			private set;
		}

		public string Icon
		{
			get; 
			private set;
		}

		public object ExtraNotificationdata
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns this so it can be chained after a constructor.
		/// </summary>
		public NotificationEvent SetExtraNotificationdata(object extraNotificationdata)
		{
			ExtraNotificationdata = extraNotificationdata;
			return this;
		}
	}
}
