/*
 * Turns server event schedules into in-game notifications at event start and shortly before event
 * end, and schedules matching local notifications. Each server update clears the pending list,
 * cancels the local event notifications scheduled earlier and rebuilds both from the new events.
 * Pending in-game notifications are kept sorted by timestamp, and a repeating check sends and
 * removes those whose time has passed.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventsNotificationHelper : MonoBehaviour
    {
        [SerializeField] private WodIdAsset _notificationEventStartId;
        [SerializeField] private WodIdAsset _notificationEventEndingId;
        [SerializeField] private LocalizationKey _timestampKey;

        private const float UPDATE_FREQUENCY = 1.0f;

        private ScheduledEventsSystem _scheduledEventsSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        /// <summary>
        /// Pending in-game notifications in ascending timestamp order; UpdateNotifications relies
        /// on that order to stop at the first entry that is not yet due.
        /// </summary>
        private List<ScheduledEventNotification> _notifications;
        private UpdateHandler _updateHandler;

        public class ScheduledEventNotification
        {
            public double Timestamp;
            public NotificationEvent NotificationEvent;
        }

        private void Start()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _notifications = new List<ScheduledEventNotification>();
            _updateHandler = this.CreateUpdateHandler(UpdateNotifications, UPDATE_FREQUENCY);
            _updateHandler.StartUpdate();
            this.Listeners().Add<ServerScheduledEventsUpdatedEvent>(OnServerScheduledEventsUpdatedEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void UpdateNotifications()
        {
            double currentTime = TimestampUtil.CurrentTime;

            // Drains the front of the sorted list, so every notification that fell due between two
            // ticks is sent in one pass.
            while (_notifications.Count > 0 && currentTime > _notifications[0].Timestamp)
            {
                EventsManager.SendEvent(_notifications[0].NotificationEvent);
                _notifications.RemoveAt(0);
            }
        }

        private void AddNotification(double timestamp, NotificationEvent notificationEvent)
        {
            int listIndex;

            // Finds the first entry whose timestamp is not less than the new one and inserts
            // there, which keeps the order. Example: with timestamps 10, 20 and 30, a new 20 goes
            // in at index 1, before the existing 20.
            for (listIndex = 0; listIndex < _notifications.Count && _notifications[listIndex].Timestamp < timestamp; listIndex++)
            {
            }

            _notifications.Insert(listIndex, new ScheduledEventNotification()
            {
                Timestamp = timestamp,
                NotificationEvent = notificationEvent
            });
        }

        private void OnServerScheduledEventsUpdatedEvent(ServerScheduledEventsUpdatedEvent eventData)
        {
            _notifications.Clear();
            // Cancels all local notifications of the EVENTS type, so the ones scheduled below
            // replace the earlier ones rather than adding to them.
            EventsManager.SendEvent(new CancelLocalNotificationEvent(LocalNotificationType.EVENTS));

            for (int i = 0; i < eventData.Events.Count; i++)
            {
                ScheduledEvent scheduledEvent = eventData.Events[i];
                var characteristics = _scheduledEventsSystem.GetEventCharacteristics(scheduledEvent.Id.EventCharacteristicWodId);

                // Personal events and events with unknown characteristics get no start or ending
                // notifications.
                if (characteristics != null && characteristics.EventType != EventCharacteristicsType.Personal)
                {
                    string title = _scheduledEventsSystem.Helper.GetTitle(scheduledEvent);
                    string icon = _scheduledEventsSystem.Helper.GetIcon(scheduledEvent);
                    double currentTime = TimestampUtil.CurrentTime;
                    double startTime = _scheduledEventsSystem.Helper.GetStartTime(scheduledEvent);

                    // Start notifications are added only for events that have not started yet, and
                    // the local delay is the time left until the start, truncated to a whole
                    // number.
                    if (startTime > currentTime)
                    {
                        AddNotification(startTime, new NotificationEvent(icon, _notificationEventStartId.Id, title));
                        AddLocalNotification(_notificationEventStartId.Id, (short)scheduledEvent.Id.Id, (long)(startTime - currentTime), title);
                    }

                    double endTime = _scheduledEventsSystem.Helper.GetEndTime(scheduledEvent);
                    // The ending notification fires the configured number of seconds before the
                    // end time. Example: end 1000 with 300 seconds before gives 700, and the
                    // formatted value passed into the text is 300.
                    double eventEndingStartTime = endTime - characteristics.EventEndingTimeSecondsBeforeCooldown;

                    if (eventEndingStartTime > currentTime)
                    {
                        string timestampString = _localizationSystem.FormattedNumber(
                            endTime - eventEndingStartTime, _timestampKey.Key);
                        AddNotification(eventEndingStartTime, new NotificationEvent(icon, _notificationEventEndingId.Id, title, timestampString));
                        AddLocalNotification(_notificationEventEndingId.Id, (short)scheduledEvent.Id.Id, (long)(eventEndingStartTime - currentTime), title, timestampString);
                    }
                }
            }
        }

        /// <summary>
        /// Schedules a local notification of the EVENTS type after the given delay, with args as
        /// its text parameters.
        /// </summary>
        private void AddLocalNotification(int notificationWodId, short notificationId, long delay, params object[] args)
        {
            EventsManager.SendEvent(new ScheduleLocalNotificationEvent()
                .Set(notificationWodId, LocalNotificationType.EVENTS, delay, args)
                .SetId(notificationId)
            );
        }
    }
}
