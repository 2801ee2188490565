/*
 * Screen that lists the alliance's open help requests and lets the player help them, batching the
 * helps into one network event. InitializeData builds the entry parameters from the handler's
 * sorted helps and spawns the slots in sequence. OnInitialized sets up the list, sends a help
 * query and starts the update handler. When an entry's button is used, OnAllianceHelpGiven buffers
 * that help, removes it from the handler and restarts a countdown. UpdateDelaySeconds runs the
 * countdown and flushes the buffer into a HelpAllianceMembersEvent when it expires; Deactivate,
 * Dispose and Close flush at once. The same buffer hides entries that have been helped but not yet
 * sent.
 */
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Alliance.Help;

using PELSALIA.Millennium;

using ElroRia.Millenium.Scripts.Alliance.Metadata;

using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen
{
    [RequireComponent(typeof(UpdateHandlerFactory))]
    public class AllianceHelpScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected SlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(AllianceHelpScreenHeader))]
        protected SlotContent HelpRewardHeader;

        [SerializeField]
        [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Header;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent EmptyList;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent HelpRequestList;

        /// <summary>
        /// Used both as the gap between entries and as the list's bottom padding.
        /// </summary>
        [SerializeField]
        private int _listSpacing = 20;

        public LocalizationKey TitleKey;

        /// <summary>
        /// Each help resets the countdown to this value, so helps given at t=0 and t=0.5 both go
        /// out in one event at about t=1.5.
        /// </summary>
        [SerializeField]
        [Tooltip("Seconds to delay sending help, so we can nicely batch them")]
        private float _defaultRequestDelaySeconds = 1f;

        private AllianceSystem _allianceSystem;
        private EntryList _helpEntryList;
        /// <summary>
        /// A value of 0 means nothing is pending; a positive value counts down toward the flush.
        /// </summary>
        private float _requestDelaySeconds;

        /// <summary>
        /// Helps already given on this screen but not yet sent; also used to filter them out of
        /// rebuilt lists.
        /// </summary>
        private readonly List<AllianceHelp> _allianceHelpBuffer = new List<AllianceHelp>();
        private UpdateHandler _updateHandler;

        protected override IPromise InitializeData()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
            // A reinitialized screen starts with an empty buffer and no pending countdown.
            _allianceHelpBuffer.Clear();
            _requestDelaySeconds = 0f;

            // Created only once, so reinitializing does not stack handlers; each update it calls
            // UpdateDelaySeconds.
            if (_updateHandler == null)
            {
                _updateHandler = this.CreateUpdateHandler(UpdateDelaySeconds, 0f);
            }

            // Must run after _allianceSystem is assigned, because building the entries reads its
            // help handler.
            HelpRequestList.Parameters.EntriesParameters = GetHelpRequestListEntriesParameters();

            AllianceHelpScreenHeaderParameters rewardHeaderParameters = new AllianceHelpScreenHeaderParameters()
                .Set(_allianceSystem.AllianceHelpHandler.DailyFundsloyaltyHelpBar);

            // Promise.Sequence spawns each slot only after the previous one resolves, with base
            // initialization first.
            return Promise.Sequence(
                () => base.InitializeData(),
                    () => SpawnContentInLayout(TitleBar),
                    () => SpawnContentInLayout(HelpRewardHeader, rewardHeaderParameters),
                    () => SpawnContentInLayout(Header, Header.Parameters),
                    () => SpawnContentInLayout(EmptyList, EmptyList.Parameters),
                    () => SpawnContentInLayout(HelpRequestList, HelpRequestList.Parameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Cached here because the list content exists only after the spawns in InitializeData;
            // OnAllianceHelpUpdated relies on it.
            _helpEntryList = HelpRequestList.As<EntryList>();

            ToggleInfoAndEntryList();

            TitleBar.As<ScreenTitleBarBase>().SetTitle(TitleKey.Key);

            // Until newer data arrives, the list shows whatever the help handler already held when
            // InitializeData ran.
            EventsManager.SendEvent(new GetAllianceHelpQueryEvent().Set(_allianceSystem.AllianceId));

            _helpEntryList.SetSpacing(_listSpacing);
            _helpEntryList.SetBottomPadding(_listSpacing);
            _updateHandler.StartUpdate();
        }

        /// <summary>
        /// Rebuilds every entry from the handler's current sorted list, still excluding buffered
        /// helps, then toggles the empty label.
        /// </summary>
        private void OnAllianceHelpUpdated(AllianceHelpUpdatedEvent eventData)
        {
            HelpRequestList.Parameters.EntriesParameters = GetHelpRequestListEntriesParameters();
            _helpEntryList.UpdateData(HelpRequestList.Parameters);
            ToggleInfoAndEntryList();
        }

        private List<object> GetHelpRequestListEntriesParameters()
        {
            List<AllianceHelp> allianceHelps = _allianceSystem.AllianceHelpHandler.GetSortedAllianceHelps();
            List<object> allianceHelpsParameters = new List<object>();

            for (var i = 0; i < allianceHelps.Count; i++)
            {
                AllianceHelp allianceHelp = allianceHelps[i];

                // Skips helps waiting in the buffer, so an update arriving before the flush does
                // not show a helped request again.
                if (!IsHelpContained(allianceHelp, _allianceHelpBuffer))
                {
                    AllianceHelpScreenEntryParameters allianceHelpScreenEntryParameters = new AllianceHelpScreenEntryParameters
                    {
                        AllianceId = _allianceSystem.AllianceId,
                        AllianceHelp = allianceHelp,
                        OnHelpAction = OnAllianceHelpGiven
                    };

                    allianceHelpsParameters.Add(allianceHelpScreenEntryParameters);
                }
            }

            return allianceHelpsParameters;
        }

        private static bool IsHelpContained(AllianceHelp allianceHelp, IList<AllianceHelp> allianceHelpBuffer)
        {
            for (var i = 0; i < allianceHelpBuffer.Count; i++)
            {
                AllianceHelp alliance = allianceHelpBuffer[i];

                if (AreEqual(allianceHelp, alliance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A member id of 0 on either side skips the member comparison. After that, a match on any
        /// shared task kind counts as equal. Member 7 with building task 12 equals member 0 with
        /// building task 12. Two helps without tasks are never equal.
        /// </summary>
        private static bool AreEqual(AllianceHelp first, AllianceHelp second)
        {
            if (first.AllianceMemberId != 0 && second.AllianceMemberId != 0 && first.AllianceMemberId != second.AllianceMemberId)
            {
                return false;
            }

            if (first.BuildingTask != null && second.BuildingTask != null && first.BuildingTask.Id == second.BuildingTask.Id)
            {
                return true;
            }

            if (first.HospitalsTask != null && second.HospitalsTask != null && first.HospitalsTask.Id == second.HospitalsTask.Id)
            {
                return true;
            }

            if (first.ResearchTask != null && second.ResearchTask != null && first.ResearchTask.Id == second.ResearchTask.Id)
            {
                return true;
            }

            return false;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceHelpUpdatedEvent>(OnAllianceHelpUpdated);
        }

        protected override void RemoveListeners()
        {
            // The countdown stops before listeners go, so no flush is triggered by the timer once
            // the screen stops listening.
            _updateHandler.StopUpdate();
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void ToggleInfoAndEntryList()
        {
            // With zero entries the empty label shows and the list hides; otherwise the reverse.
            var hasNoEntries = HelpRequestList.Parameters.EntriesParameters.Count <= 0;

            EmptyList.As<LabelWidget>().Visible = hasNoEntries;
            HelpRequestList.As<EntryList>().Visible = !hasNoEntries;
        }

        /// <summary>
        /// Callback given to every entry. It buffers the help and removes it from the handler's
        /// list by task id. It also restarts the full delay, so rapid clicks keep extending the
        /// batch window.
        /// </summary>
        private void OnAllianceHelpGiven(AllianceHelpScreenEntryParameters helpParameters)
        {
            _allianceHelpBuffer.Add(helpParameters.AllianceHelp);

            _allianceSystem.AllianceHelpHandler.RemoveHelpByTaskId(helpParameters.GetTaskIdFromHelp());
            _requestDelaySeconds = _defaultRequestDelaySeconds;
        }

        private void UpdateDelaySeconds()
        {
            if (_requestDelaySeconds > 0f)
            {
                // Counts down by frame time; the flush happens on the first frame the value
                // reaches zero or below.
                _requestDelaySeconds -= Time.deltaTime;

                if (_requestDelaySeconds <= 0f)
                {
                    SendHelpBufferNow();
                }
            }
        }

        public override void Deactivate()
        {
            // Flushing before leaving keeps buffered helps from being lost; on an empty buffer
            // SendHelpBufferNow does nothing, so repeated calls from Deactivate, Dispose and Close
            // are harmless.
            SendHelpBufferNow();
            base.Deactivate();
        }

        public override void Dispose()
        {
            SendHelpBufferNow();
            base.Dispose();
        }

        public override void Close()
        {
            SendHelpBufferNow();
            base.Close();
        }

        /// <summary>
        /// Converts each buffered help to its task id, which is 0 for a help with no task, and
        /// sends all ids in one event for the current alliance.
        /// </summary>
        private void SendHelpBufferNow()
        {
            int count = _allianceHelpBuffer.Count;

            if (count > 0)
            {
                var allianceTaskIds = new List<long>(count);

                for (var i = 0; i < count; i++)
                {
                    AllianceHelp allianceHelp = _allianceHelpBuffer[i];
                    allianceTaskIds.Add(AllianceHelpScreenEntryParameters.GetTaskIdFromHelp(allianceHelp));
                }

                EventsManager.SendEvent(new HelpAllianceMembersEvent().Set(_allianceSystem.AllianceId, allianceTaskIds));
                // Clearing the buffer and zeroing the countdown keeps the same helps from being
                // sent a second time.
                _allianceHelpBuffer.Clear();
                _requestDelaySeconds = 0f;
            }
        }
    }
}
