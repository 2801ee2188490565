/*
 * Balancing record for one kind of notification, read from JSON by Json.NET. The type and priority
 * are read as enum names. NotificationFactory turns its display duration into the notification's
 * linger time, and uses its icon name when the caller passes no icon id.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Notifications;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace ElroRia.Millenium.Notifications.MetaData
{
	[Serializable]
	public class NotificationWod : ItemWod
	{
		[JsonProperty(PropertyName = "Type", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(StringEnumConverter))]
		public NotificationType NotificationType;

		/// <summary>
		/// Seconds the notification stays on screen. NotificationFactory copies this into
		/// Notification.LingerTime.
		/// </summary>
		[JsonProperty(PropertyName = "DurationSeconds")]
		[SerializeField]
		public float DurationInSeconds;

		[JsonProperty(PropertyName = "Priority", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(StringEnumConverter))]
		public NotificationPriority Priority;

		[JsonProperty(PropertyName = "CustomIcon")]
		[SerializeField]
		public string CustomIcon;
	}
}
