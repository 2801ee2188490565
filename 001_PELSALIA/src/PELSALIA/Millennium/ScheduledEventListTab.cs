/*
 * Lists scheduled events grouped by characteristics type, with Personal first, then Solo, then
 * Alliance, using a row prefab per type from _entryTypes. Events come from ScheduledEventsSystem
 * when data is initialized. Each ServerScheduledEventsUpdatedEvent replaces them with the list it
 * carries, rebuilds the entry parameters and pushes them into the already spawned list. After the
 * base data, the info box, events list and legend are spawned in that order.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class ScheduledEventListTab : TabWidget<ScreenWithTabsParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _eventsList;

        [SerializeField]
        [SlotConstrain(typeof(InformationWidget))]
        private InformationSlotContent _infoBox;
        
        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventLegendEntry))]
        private SlotContent _legend;

        /// <summary>
        /// Maps each characteristics type to the widget used as the row prefab for events of that
        /// type.
        /// </summary>
        [SerializeField]
        private ScheduledEventTypeEntryDictionary _entryTypes;

        [SerializeField]
        private RectOffset _padding;

        [SerializeField]
        private float _spacing;

        [SerializeField]
        private Widget _header;

        private ScheduledEventsSystem _scheduledEventsSystem;
        /// <summary>
        /// Current events; a server update replaces the whole list rather than merging into it.
        /// </summary>
        private List<ScheduledEvent> _events;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            _events = _scheduledEventsSystem.GetEvents();
            UpdateComponentsParameters();

            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(_infoBox, _infoBox.Parameters),
                () => SpawnContentInLayout(_eventsList, _eventsList.Parameters),
                () => SpawnContentInLayout(_legend)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            this._eventsList.As<EntryList>().SetSpacing(_spacing);
            this._eventsList.As<EntryList>().SetContainerPadding(_padding);
            this._eventsList.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 50; // Take padding of footer
        }

        public override void Dispose()
        {
            // Resets the bottom padding of 50 set in OnInitialized.
            this._eventsList.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 0;

            base.Dispose();
        }

        protected override void AddListeners()
        {
            // Each server events update rebuilds the rows from the events it carries.
            this.Listeners().Add<ServerScheduledEventsUpdatedEvent>(OnServerScheduledEventsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            // Removes every listener added through Listeners(), which here is the server update
            // handler.
            this.Listeners().RemoveAll();
        }

        private void OnServerScheduledEventsUpdatedEvent(ServerScheduledEventsUpdatedEvent eventData)
        {
            _events = eventData.Events;
            UpdateComponentsParameters();
            UpdateComponentsData();
        }

        private void UpdateComponentsParameters()
        {
            // Clearing both lists before the three AddEvents passes keeps EntriesParameters and
            // EntryPrefabs the same length with matching indices. For example, events A Solo, B
            // Personal, C Alliance and D Solo give rows in the order B, A, D, C.
            _eventsList.Parameters.EntriesParameters.Clear();
            _eventsList.Parameters.EntryPrefabs.Clear();

            AddEvents(EventCharacteristicsType.Personal);
            AddEvents(EventCharacteristicsType.Solo);
            AddEvents(EventCharacteristicsType.Alliance);
        }

        private void AddEvents(EventCharacteristicsType eventCharacteristicsType)
        {
            // The prefab is looked up once per type, and then every event is checked, so the full
            // event list is scanned once per call.
            Widget entryType = _entryTypes[eventCharacteristicsType];
            for (int i = 0; i < _events.Count; i++)
            {
                EventCharacteristicsWod eventCharacteristics = _scheduledEventsSystem.GetEventCharacteristics(_events[i].Id.EventCharacteristicWodId);
                // Events whose characteristics are not found, or whose type differs, are skipped;
                // an event of none of the three types produces no row at all.
                if (eventCharacteristics != null && eventCharacteristics.EventType == eventCharacteristicsType)
                {
                    _eventsList.Parameters.EntriesParameters.Add(new ScheduledEventEntryParameters().Set(_events[i]));
                    _eventsList.Parameters.EntryPrefabs.Add(entryType);
                }
            }
        }

        private void UpdateComponentsData()
        {
            // Applies the rebuilt parameters to the already spawned list widget.
            _eventsList.As<EntryList>().UpdateData(_eventsList.Parameters);
        }
    }
}
