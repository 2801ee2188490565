/*
 * Defines a base widget for notification views and the model it binds to: a notification plus its
 * color settings. InitializeData returns an already resolved promise, so the base class spawns no
 * content of its own.
 */
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Notifications.Widgets
{
	public class NotificationWidgetBase<T> : Widget<T> where T : NotificationWidgetModel, new()
	{
		protected override IPromise InitializeData()
		{
			return Promise.Resolved();
		}
	}
}

namespace ElroRia.Millenium.Notifications.Widgets
{
	public class NotificationWidgetModel : IWidgetModel
	{
		public Moonshots.Millenium.Notifications.Notification						Notification	{ get; private set; }
		public NotificationColorsConfig.NotificationConfigHolder					ColorConfig		{ get; private set; }

		/// <summary>
		/// The `new()` constraint on NotificationWidgetBase needs this parameterless constructor. A
		/// model built this way has both Notification and ColorConfig null.
		/// </summary>
		public NotificationWidgetModel()
		{
			Notification = null;
		}

		public NotificationWidgetModel(Moonshots.Millenium.Notifications.Notification notification, NotificationColorsConfig.NotificationConfigHolder colorConfig)
		{
			Notification = notification;
			ColorConfig = colorConfig;
		}
	}
}
