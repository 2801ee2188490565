/*
 * Shows the participants of a scheduled event as a list under a title bar, a header image and an
 * event header. InitializeData asks for the first page of rankings and does not wait for the
 * answer. It builds the list parameters right away from whatever rankings the events system
 * already holds, then spawns the pieces one after another. When a member ranking update event
 * arrives, the same build runs again and the new values are pushed into the header and list that
 * already exist.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.GameMenu.Widgets
{
    public class ScheduledEventParticipantsScreen : ScreenWidget<ScheduledEventScreenParameters>
    {
        /// <summary>
        /// Number of ranking rows asked for in each request; only the page at offset zero is
        /// requested.
        /// </summary>
        private const int PAGE_SIZE = 100;

        [SerializeField] [SlotConstrain(typeof(ScreenTitleBar))]
        private SlotContent _titleBar;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _headerImage;

        [SerializeField] [SlotConstrain(typeof(ScheduledEventHeaderEntry))]
        private ScheduledEventHeaderEntrySlotContent _headerEvent;

        [SerializeField] [SlotConstrain(typeof(ScheduledEventTextEntry))]
        private ScheduledEventTextEntrySlotContent _description;

        [SerializeField] [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _entryList;

        [SerializeField] private Widget _participantEntry;

        private int _offset;
        private ScheduledEventsSystem _scheduledEventsSystem;

        private List<Com.Elroria.Millennium.Protobuf.Events.RankingPlayer> _memberRankings;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            _offset = 0;
            // The request is not awaited; the list is built at once from cached data and rebuilt
            // when the ranking update event arrives.
            EventsManager.SendEvent(new GetScheduledEventRankingEvent().Set(Model.ScheduledEvent.Id.Id, _offset, PAGE_SIZE));
            UpdateComponentsParameters();
            // Promise.Sequence starts each spawn only after the previous one completes, so base
            // initialization finishes first. The description is not spawned here because it is
            // shown as the first row of the list.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(_titleBar, null),
                () => SpawnContentInLayout(_headerImage, _headerImage.Parameters),
                () => SpawnContentInLayout(_headerEvent, _headerEvent.Parameters),
                () => SpawnContentInLayout(_entryList, _entryList.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            _entryList.As<EntryList>().SetBottomPadding(50);
            _entryList.As<EntryList>().SetSpacing(10);
        }

        public override void Dispose()
        {
            // Sets padding and spacing back to zero, undoing what OnInitialized set.
            _entryList.As<EntryList>().SetBottomPadding(0);
            _entryList.As<EntryList>().SetSpacing(0);
            _memberRankings = null;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<ServerScheduledEventMemberRankingUpdatedEvent>(OnServerScheduledEventMemberRankingUpdatedEvent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnServerScheduledEventMemberRankingUpdatedEvent(ServerScheduledEventMemberRankingUpdatedEvent eventData)
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
        }
        
        private void UpdateComponentsParameters()
        {
            // Uses the rankings held by the events system for this event; if that returns null, it
            // falls back to the top alliance member rankings carried in the event model.
            _memberRankings = _scheduledEventsSystem.GetRankingMembers(Model.ScheduledEvent.Id.Id) ?? Model.ScheduledEvent.AllianceData.TopAllianceMemberRankings;
            
            _headerEvent.Parameters.Left = _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);
            _description.Parameters.LocalizedText = _scheduledEventsSystem.Helper.GetDescription(Model.ScheduledEvent);

            // EntriesParameters and EntryPrefabs are parallel lists, so item i of one pairs with
            // item i of the other, and both are cleared and filled in step. Three members give
            // four entries: the description at index 0 and participants at 1 to 3.
            _entryList.Parameters.EntriesParameters.Clear();
            _entryList.Parameters.EntryPrefabs.Clear();
            _entryList.Parameters.EntriesParameters.Add(_description.Parameters);
            _entryList.Parameters.EntryPrefabs.Add(_description.Content);
            for (var i = 0; i < _memberRankings.Count; i++)
            {
                var p = _memberRankings[i];
                _entryList.Parameters.EntriesParameters.Add(new ScheduledEventParticipantEntryParameters().Set(p, true));
                _entryList.Parameters.EntryPrefabs.Add(_participantEntry);
            }
        }

        private void UpdateComponentsData()
        {
            _headerEvent.As<ScheduledEventHeaderEntry>().UpdateData(_headerEvent.Parameters);
            _entryList.As<EntryList>().UpdateData(_entryList.Parameters);
        }
    }
}
