/*
 * Shows incoming notifications as widgets under this object's transform, taking at most one from
 * the notification system on each tick of an update handler built with _updatePollingSpeed. Awake
 * builds the handler table and the update handler, InitializeData fetches the notification system
 * and starts polling, and Dispose stops it. A notification whose CustomData type has an entry in
 * the table gets that handler's widget; every other one gets the generic prefab with the color
 * config for its Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Millenium.Notifications.Widgets;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;

namespace ElroRia.Millenium.Hud.Widgets.Notifications
{
	public class NotificationAreaWidget : Widget<WidgetParameters>
	{
		private NotificationSystem _notificationSystem;

		private UpdateHandler _updateHandler;

		[SerializeField, NotNull]
		private GenericNotificationWidget _genericNotificationPrefab;

		[SerializeField, NotNull]
		private BattleNotificationWidget _battleNotificationWidget;

		private Dictionary<Type, Action<Notification>> _customNotificationHandler;

		[SerializeField]
		private float _updatePollingSpeed = 1f;

		protected override void Awake()
		{
			// Lookup uses the exact runtime type from GetType, so a subclass of
			// MarchBattleArrivalNotice would fall through to the generic widget.
			_customNotificationHandler = new Dictionary<Type, Action<Notification>>()
			{
				{ typeof(MarchBattleArrivalNotice), MarchBattleArrivalNoticeHandler }
			};

			base.Awake();

			// Polling is only started in InitializeData, after _notificationSystem is assigned,
			// because each tick dereferences it.
			_updateHandler = this.CreateUpdateHandler(UpdateNotificationAreaWidget, _updatePollingSpeed);
		}

		protected override IPromise InitializeData()
		{
			_notificationSystem = Systems.Get<NotificationSystem>();

			_updateHandler.StartUpdate(0f);

			return Promise.Resolved();
		}

		public override void Dispose()
		{
			_updateHandler.StopUpdate();

			base.Dispose();
		}

		protected void UpdateNotificationAreaWidget()
		{
			// Only one notification is taken per tick; any others wait for later ticks, and null
			// means nothing is queued.
			var notification = _notificationSystem.DequeueNotification();

			if (notification != null)
			{
				if(notification.CustomData != null)
				{
					var type = notification.CustomData.GetType();
					if(_customNotificationHandler.TryGetValue(type, out var action))
					{
						action(notification);
						// Returning here keeps a custom-handled notification from also spawning
						// the generic widget.
						return;
					}
				}

				var colorConfig = _notificationSystem.NotificationColorsConfig[notification.Type];

				AssetProvider.GetWidget(_genericNotificationPrefab, new NotificationWidgetModel(notification, colorConfig), transform);
			}
		}

		private void MarchBattleArrivalNoticeHandler(Notification notification)
		{
			var colorConfig = _notificationSystem.NotificationColorsConfig[notification.Type];

			AssetProvider.GetWidget(_battleNotificationWidget, new NotificationWidgetModel(notification, colorConfig), transform);
		}

	}
}
