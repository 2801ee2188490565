/*
 * Builds Notification objects from balancing data. Start caches the affixes and the localization
 * system and registers for the config download; CreateNotification reads the GameConfig stored by
 * that callback, so it needs the download to have finished. For a known id it localizes header and
 * body through affix-built keys, formats the body with the caller's arguments, and chooses the
 * icon. Unknown ids yield a low-priority alert that shows the id as its text.
 */
namespace ElroRia.Moonshots.Millenium.Notifications
{
	using ElroRia.Millenium.Balancing;
	using PELSALIA.Millennium;
	using UnityEngine;
	using Shared;
	using System;
	using ElroRia.Millenium.Notifications.MetaData;

	public class NotificationFactory : MonoBehaviour
	{
		private const string PLACEHOLDER_ICON = "ZZZ_PLACEHOLDER_ASSET";

		[SerializeField]
		private WodIdAsset _defaultNotification;

		private GameConfig _gameConfig;
		private Affixes _affixes;
		private LocalizationSystem _localizationSystem;

		private void Start()
		{
			_affixes = Systems.Get<IAffixesHolder>().Affixes;
			_localizationSystem = Systems.Get<LocalizationSystem>();
			Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(OnConfigDownloaded);
		}

		private void OnConfigDownloaded(GameConfigScriptable gameConfigScriptable)
		{
			_gameConfig = gameConfigScriptable.GameConfig;
		}

		public Notification CreateNotification(int notificationId, bool scheduled, params object[] descriptionTextArgs)
		{
			return CreateNotification(notificationId, string.Empty, scheduled, null, descriptionTextArgs);
		}

		public Notification CreateNotification(int notificationId, string iconId, bool isNotificationScheduled, object extraNotificationData, params object[] descriptionTextArgs)
		{
			// An id of zero or less falls back to the serialized default notification.
			if (notificationId <= 0)
			{
				notificationId = _defaultNotification.Id;
			}

			NotificationWod wod = null;
			if (!_gameConfig.NotificationsById.TryGetValue(notificationId, out wod))
			{
				// The fallback uses the placeholder icon and the default linger time, with no
				// extra data.
				return new Notification(
					NotificationType.Alert,
					NotificationPriority.Low,
					notificationId.ToString(),
					notificationId.ToString(),
					PLACEHOLDER_ICON
				);
			}

			string headerText = GetLocalizedText(true, isNotificationScheduled, wod.Name.ToLower());
			string bodyText = GetLocalizedText(false, isNotificationScheduled, wod.Name.ToLower());
			// A caller-supplied icon wins and is shown untinted. Otherwise the record's CustomIcon
			// is used and tinted.
			string icon = string.IsNullOrEmpty(iconId) ? wod.CustomIcon : iconId;
			bool colorIcon = string.IsNullOrEmpty(iconId);

			if (descriptionTextArgs != null)
			{
				// If formatting throws, for example when the body has a placeholder index beyond
				// the arguments, the unformatted body is kept.
				try
				{
					bodyText = string.Format(bodyText, descriptionTextArgs);
				}
				catch (Exception)
				{

				}
			}

			return new Notification(
				wod.NotificationType,
				wod.Priority,
				headerText,
				bodyText,
				icon,
				colorIcon,
				wod.DurationInSeconds,
				extraNotificationData
			);
		}

		private string GetLocalizedText(bool isTitle, bool isNotificationScheduled, string notificationName)
		{
			Affix affix = null;

			if (isNotificationScheduled)
			{
				// Scheduled local notifications build their keys from their own title and
				// description affixes.
				affix = isTitle ? _affixes.LocalNotificationTitle : _affixes.LocalNotificationDescription;
			}
			else
			{
				affix = isTitle ? _affixes.Title : _affixes.Description;
			}

			// The affix wraps the lower-cased record name into a localization key.
			string rawText = affix.Format(notificationName);
			return _localizationSystem.Text(rawText);
		}
	}
}
