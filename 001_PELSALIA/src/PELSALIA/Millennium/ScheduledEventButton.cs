/*
 * A floating HUD button that shows a fixed localized label and opens the event list screen when
 * pressed. It keeps an index that steps through the model's scheduled events. A new model resets
 * the index. A repeating update handler advances it on each tick; the handler is started when
 * listeners are added and stopped when they are removed.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using JetBrains.Annotations;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [UsedImplicitly]
    public class ScheduledEventButton : HudFloatingActionButtonBase<ScheduledEventButtonParameters>
    {
        /// <summary>
        /// Interval handed to the update handler that advances _eventIndex; its units follow
        /// CreateUpdateHandler.
        /// </summary>
        private const float EVENT_ROTATION_FREQUENCY = 4f;

        [SerializeField]
        private StyledTextMeshProUgui _text;

        private int _eventIndex;
        private UpdateHandler _updateHandlerEvent;
        private ScheduledEventsSystem _scheduledEventsSystem;

        [SerializeField]
        private LocalizationKey _eventLocKey;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData() 
        {
            _updateHandlerEvent = this.CreateUpdateHandler(UpdateEvent, EVENT_ROTATION_FREQUENCY);
            // Pressing opens the event list screen; the action does not depend on the current
            // index.
            SetAction(_scheduledEventsSystem.Helper.ShowEventListScreen);
            UpdateComponents();
            _text.SetText(_eventLocKey.Key);
            return base.InitializeData();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponents();
            return base.OnDataChanged();
        }

        private void UpdateComponents()
        {
            // Resets to 0 and then advances once. After a data change the index is 1 when there
            // are two or more events, and 0 otherwise.
            _eventIndex = 0;

            UpdateEvent();
        }

        private void UpdateEvent()
        {
            _eventIndex++;
            // Wraps to 0 past the last event: with three events the index runs 1, 2, 0, 1, and
            // with an empty list it stays at 0.
            if (_eventIndex >= Model.ScheduledEvents.Count)
            {
                _eventIndex = 0;
            }
        }

        protected override void AddListeners()
        {
            _updateHandlerEvent.StartUpdate(0);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            _updateHandlerEvent.StopUpdate();
            base.RemoveListeners();
        }
    }

    [Serializable]
    public class ScheduledEventButtonParameters : FloatingActionButtonBaseParameters
    {
        public List<ScheduledEvent> ScheduledEvents;
    }
}
