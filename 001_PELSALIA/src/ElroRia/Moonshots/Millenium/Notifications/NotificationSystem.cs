/*
 * Keeps incoming notifications in per-priority lists and hands out one at a time, highest priority
 * first. Listeners added in PostAwakeSystem turn notification events into queued notifications and
 * forward local notification schedule and cancel events. AwakeSystem must run before Enqueue,
 * because it builds one list per NotificationPriority value. Each queued item sits in both
 * dictionaries; Enqueue, DequeueNotification and Remove change the two together. After a dequeue,
 * no further notification comes out until ConsumeLastDequeuedNotification clears the held one.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreTracking;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Notifications
{
	public class NotificationSystem : CoreNotificationSystem
	{
		[SerializeField]
		private AssetReference	_notificationColorsConfigReference	= null;
		[SerializeField]
		private NotificationFactory	_notificationFactory;

		private Dictionary<int, List<Notification>>	_priorityQueues;
		private Dictionary<int, List<Notification>>	_stateQueues;
		private List<int>		_priorities			= new List<int>();
		
		/// <summary>
		/// Holds the notification currently out; while it is set, DequeueNotification returns null.
		/// </summary>
		private Notification	_lastDequeueNotification;
		/// <summary>
		/// Stays null until the asynchronous load started in AwakeSystem resolves.
		/// </summary>
		public NotificationColorsConfig NotificationColorsConfig { get; private set; }

		public NotificationFactory NotificationFactory
		{
			get { return _notificationFactory; }
		}

		public NotificationSystem()
			: base()
		{
		}
		
		public override void AwakeSystem()
		{
			base.AwakeSystem();
			Array priorities = Enum.GetValues(typeof(NotificationPriority));

			_priorityQueues	= new Dictionary<int, List<Notification>>();
			_stateQueues	= new Dictionary<int, List<Notification>>();
			foreach (int priority in priorities)
			{
				_priorityQueues.Add(priority, new List<Notification>());
				_stateQueues.Add(priority, new List<Notification>());
				_priorities.Add(priority);
			}
			// Negating the comparison sorts descending, so the highest numeric priority is checked
			// first, e.g. 2, 1, 0.
			_priorities.Sort((a, b) => -1 * a.CompareTo(b));
			LoadNotificationColorConfig();
			AddCheats();
		}

		public override void PostAwakeSystem()
		{
			this.Listeners()
				.Add<NotificationEvent>(OnNotificationEvent)
				.Add<ScheduleLocalNotificationEvent>(OnScheduleLocalNotificationEvent)
				.Add<CancelLocalNotificationEvent>(OnCancelLocalNotificationEvent);

			base.PostAwakeSystem();
		}

		private void LoadNotificationColorConfig()
		{
			Systems.Get<AssetBundlesSystem>().LoadAssetAsync<NotificationColorsConfig>(_notificationColorsConfigReference).Then((NotificationColorsConfig notificationColorsConfig) =>
			{
				NotificationColorsConfig = notificationColorsConfig;
			});
		}

		private void AddCheats()
		{		
			CommandHandlers.RegisterCommandHandler(DisableQuestNotifications, "DisableQuestNotifications", "Disable QuestNotificatons");
		}

		/// <summary>
		/// These console commands swap each other in: each handler unregisters its own command and
		/// registers the opposite one.
		/// </summary>
		public void DisableQuestNotifications()
		{
			CommandHandlers.UnregisterCommandHandler("DisableQuestNotifications");
			CommandHandlers.RegisterCommandHandler(EnableQuestNotifications, "EnableQuestNotifications", "Enable QuestNotificatons");
		}

		public void EnableQuestNotifications()
		{
			CommandHandlers.UnregisterCommandHandler("EnableQuestNotifications");
			CommandHandlers.RegisterCommandHandler(DisableQuestNotifications, "DisableQuestNotifications", "Disable QuestNotifications");
		}

		private void OnCancelLocalNotificationEvent(CancelLocalNotificationEvent e)
		{
			CancelLocalNotification(e.NotificationId);
		}

		private void OnScheduleLocalNotificationEvent(ScheduleLocalNotificationEvent e)
		{
			var notification = NotificationFactory.CreateNotification(e.BalancingId, true, e.Arguments);
			// Fire time is the current timestamp plus the delay, e.g. 1000 + 60 gives 1060.
			LocalNotification(notification.Header, notification.Body, (long)(TimestampUtil.CurrentTime + e.TimeLeft), e.NotificationId, false);
		}

		public void OnNotificationEvent(NotificationEvent e)
		{
			Enqueue(NotificationFactory.CreateNotification(e.NotificationWodId, e.Icon, false, e.ExtraNotificationdata, e.DescriptionFormatArgs));
		}

		public void Enqueue(Notification notification)
		{
			NotificationPriority priority	= notification.Priority;
			_stateQueues[(int)priority].Add(notification);
			_priorityQueues[(int)priority].Add(notification);
		}
		
		/// <summary>
		/// Within the highest non-empty priority, the most recently enqueued notification is taken.
		/// Both lists receive items in the same order, so removing the last entry of the priority
		/// list removes the same notification.
		/// </summary>
		public Notification DequeueNotification ()
		{
			// Prevent from dequeing multiple notifications
			if (_lastDequeueNotification != null)
			{
				return null;
			}
			for (int i = 0; i < _priorities.Count; i++)
			{
				List<Notification> queue	= _stateQueues[_priorities[i]];
				if (queue.Count > 0)
				{
					var notification = queue.Last();
					queue.RemoveAt(queue.Count - 1);

					var priorityQueue = _priorityQueues[(int)notification.Priority];
					priorityQueue.RemoveAt(priorityQueue.Count - 1);
					_lastDequeueNotification = notification;
					return notification;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first match in insertion order from the highest priority list that has one;
		/// the item stays queued.
		/// </summary>
		public Notification Find(Predicate<Notification> match)
		{
			for (int i = 0; i < _priorities.Count; i++)
			{
				Notification result = _stateQueues[_priorities[i]].Find(match);
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes only the first match found, from both lists, and reports whether anything was
		/// removed.
		/// </summary>
		public bool Remove(Predicate<Notification> match)
		{
			for (int i = 0; i < _priorities.Count; i++)
			{
				List<Notification> queue	= _stateQueues[_priorities[i]];
				Notification result			= queue.Find(match);
				if (result != null)
				{
					queue.Remove(result);

					var priorityQueue = _priorityQueues[(int)result.Priority];
					priorityQueue.Remove(result);
					return true;
				}
			}
			return false;
		}

		public void ConsumeLastDequeuedNotification()
		{
			_lastDequeueNotification = null;
		}

		/// <summary>
		/// Sends a NotificationEvent through EventsManager; the listener added in PostAwakeSystem
		/// handles that event type.
		/// </summary>
		public static void CreateNotificationEvent(int notificationBalancingId, params object[] args)
		{
			EventsManager.SendEvent(new NotificationEvent(notificationBalancingId,args));
		}
	}
}
