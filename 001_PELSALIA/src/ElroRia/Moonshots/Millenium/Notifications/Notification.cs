/*
 * Value handed from NotificationFactory to the widgets: type, priority, header and body text,
 * sprite id, whether to tint the icon, linger seconds, and an untyped payload such as the battle
 * notice BattleNotificationWidget reads. Every property is set only in the constructor.
 */
namespace ElroRia.Moonshots.Millenium.Notifications
{
	using ElroRia.Millenium.Notifications.MetaData;

	public sealed class Notification
	{		
		/// <summary>
		/// Used by the factory's fallback for ids missing from the config, since that call omits
		/// the linger time.
		/// </summary>
		public const float DEFAULT_LINGER_TIME = 1.0f;
		
		public Notification(
			NotificationType type, 
			NotificationPriority priority, 
			string header, 
			string body, 
			string spriteId,
			bool colorIcon = false,
			float lingerTime = DEFAULT_LINGER_TIME,
			object customData = null)
		{
			Type = type;
			Priority = priority;
			Header = header;
			Body = body;
			LingerTime = lingerTime;
			SpriteId = spriteId;
			ColorIcon = colorIcon;
			CustomData = customData;
		}
		
		public NotificationType Type 
		{
			get;
			private set;
		}
				
		public NotificationPriority Priority
		{
			get;
			private set;
		}

		public string Header
		{
			get;
			private set;
		}
		
		public string Body
		{
			get;
			private set;
		}
		
		public float LingerTime
		{
			get;
			private set;
		}

		public string SpriteId
		{
			get;
			private set;
		}

		public bool ColorIcon
		{
			get;
			private set;
		}

		public object CustomData
		{
			get;
			private set;
		}
	}
}
