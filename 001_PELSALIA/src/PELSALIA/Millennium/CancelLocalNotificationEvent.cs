/*
 * Event asking to cancel a scheduled local notification, identified by its type's integer value.
 */
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class CancelLocalNotificationEvent : GameEvent
	{
		public CancelLocalNotificationEvent(LocalNotificationType notificationType)
		{
			NotificationId = (int)notificationType;
		}

		public int NotificationId
		{
			get;
			private set;
		}
	}
}
