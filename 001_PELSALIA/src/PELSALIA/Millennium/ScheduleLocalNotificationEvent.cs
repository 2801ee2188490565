/*
 * Event describing a local notification to schedule. It is created empty and filled by Set with
 * the balancing id, type, remaining time and format arguments, and its NotificationId defaults to
 * the type's integer value.
 */
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
	public class ScheduleLocalNotificationEvent : GameEvent
	{
		private object[] _args;

		public ScheduleLocalNotificationEvent()
		{
		}

		public int NotificationId
		{
			get;
			private set;
		}

		public int BalancingId
		{
			get;
			private set;
		}

		public long TimeLeft
		{
			get;
			private set;
		}

		public LocalNotificationType NotificationType
		{

			get;
			private set;
		}

		public object[] Arguments
		{
			get
			{
				return _args;
			}
		}

		public ScheduleLocalNotificationEvent Set(int balancingId, LocalNotificationType notificationType, long timeLeft, params object[] args)
		{
			BalancingId = balancingId;
			NotificationType = notificationType;
			_args = args;
			NotificationId = Convert.ToInt32(notificationType);
			TimeLeft = timeLeft;
			return this;
		}

		public ScheduleLocalNotificationEvent SetId(short id)
		{
			// This must be called after Set, because it reads NotificationType. For example, a
			// type value of 2 with id 5 gives 2 * 32767 + 5 = 65539.
			NotificationId = (Convert.ToInt32(NotificationType) * short.MaxValue) + id;
			return this;
		}

	}
}
