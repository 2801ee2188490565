/*
 * Holds the client's view of scheduled events: the current events with their rankings, past event
 * history, and per-characteristic milestone, ranking reward and characteristic lookups loaded from
 * EventsMetadata. AwakeSystem starts a repeating update and subscribes to server events, and
 * PostAwakeSystem builds the lookup dictionaries, which stay null until then. A server event list
 * replaces all stored events, records when it arrived and notes the earliest end time, and the
 * update requests a new list once that time has passed. Helper must be set through SetHelper
 * before the first event list arrives, because that handler calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Events;
using PELSALIA.Millennium.Hud;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventsSystem : MonoBehaviour, ISystem
    {
        [SerializeField]
        [NotNull]
        private EventsMetadata _eventsMetadata;

        /// <summary>
        /// Event models keyed by event id; they are cleared on login, on lost connection and
        /// whenever a new event list arrives.
        /// </summary>
        private Dictionary<long, ScheduledEventModel> _events = new Dictionary<long, ScheduledEventModel>(0);

        private Dictionary<int, EventCharacteristicsWod> _eventCharacteristics;
        private Dictionary<int, List<ScheduledEventMilestoneWod>> _milestones;
        private Dictionary<Type, Func<ScheduledEventMilestoneWod, bool>> _milestoneFuncs;
        private Dictionary<int, List<ScheduledEventRankingRewardWod>> _rankingRewards;

        /// <summary>
        /// Time at which the next event list request is due, where double.MaxValue means none is
        /// pending. Each event list lowers it to the earliest event end, and QueryEvents lowers it
        /// too.
        /// </summary>
        private double _eventsQueryTime = double.MaxValue;
        private List<ScheduledEventHistory> _pastEvents;
        private double _pastEventsUpdateTime;
        /// <summary>
        /// When the last event list arrived; requests are held back until MIN_EVENTS_QUERY_TIME
        /// after it.
        /// </summary>
        private double _lastEventsQueryTime;

        private const float UPDATE_FREQUENCY = 1.0f;

        private UpdateHandler _updateHandler;
        /// <summary>
        /// Milestone price point from the last received event with an Mtx payload; it is used to
        /// filter personal milestones.
        /// </summary>
        private int _milestonePricePointId;
        private const float MIN_EVENTS_QUERY_TIME = 10.0f;

        public ScheduledEventsHelper Helper { get; private set; }
        public MtfEventHelper MtfHelper { get; private set; }
        public MtxEventHelper MtxHelper { get; private set; }

        public EventsMetadata EventsMetadata
        {
            get { return _eventsMetadata; }
        }

        public void AwakeSystem()
        {
            _updateHandler = this.CreateUpdateHandler(UpdateEvents, UPDATE_FREQUENCY);
            _updateHandler.StartUpdate();
            // Maps each milestone subclass to the rule that decides whether a milestone of that
            // type is offered, and GetMilestones looks the rule up by exact runtime type.
            _milestoneFuncs = new Dictionary<Type, Func<ScheduledEventMilestoneWod, bool>>()
            {
                {typeof(ScheduledEventMilestoneSoloWod), ValidMilestoneSolo},
                {typeof(ScheduledEventMilestoneAllianceWod), ValidMilestoneAlliance},
                {typeof(ScheduledEventMilestonePersonalWod), ValidMilestonePersonal},
            };
            this.Listeners()
                .Add<ServerScheduledEventsUpdatedEvent>(OnServerScheduledEventsUpdatedEvent)
                .Add<ServerScheduledEventRankingUpdatedEvent>(OnServerScheduledEventRankingUpdatedEvent)
                .Add<ServerScheduledEventMemberRankingUpdatedEvent>(OnServerScheduledEventMemberRankingUpdatedEvent)
                .Add<ServerScheduledEventHistoryUpdatedEvent>(OnServerScheduledEventHistoryUpdatedEvent)
                .Add<ConnectionLostEvent>(OnLostConnection)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent loginSuccessEvent)
        {
            _events.Clear();
        }

        private void OnLostConnection(ConnectionLostEvent connectionLostEvent)
        {
            _events.Clear();
        }

        public void PostAwakeSystem()
        {
            SetupData();
        }

        private void OnDestroy()
        {
            _updateHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        public void SetHelper(ScheduledEventsHelper helper)
        {
            Helper = helper;
        }

        public void SetHelper(MtfEventHelper helper)
        {
            MtfHelper = helper;
        }

        public void SetHelper(MtxEventHelper helper)
        {
            MtxHelper = helper;
        }

        private void SetupData()
        {
            // The counts only size the dictionaries; milestones and rewards are grouped by their
            // target characteristic id.
            _milestones = new Dictionary<int, List<ScheduledEventMilestoneWod>>(_eventsMetadata.EventCharacteristics.Length);
            _rankingRewards = new Dictionary<int, List<ScheduledEventRankingRewardWod>>(_eventsMetadata.EventCharacteristics.Length);
            AddMilestones(_eventsMetadata.EventMilestonesSolo);
            AddMilestones(_eventsMetadata.EventMilestonesAlliance);
            AddMilestones(_eventsMetadata.EventMilestonesPersonal);
            AddRankingRewards(_eventsMetadata.EventRankingSolo);
            AddRankingRewards(_eventsMetadata.EventRankingAlliance);
            _eventCharacteristics = new Dictionary<int, EventCharacteristicsWod>(_eventsMetadata.EventCharacteristics.Length);
            for (int i = 0; i < _eventsMetadata.EventCharacteristics.Length; i++)
            {
                EventCharacteristicsWod wod = _eventsMetadata.EventCharacteristics[i];
                // A later entry with the same id overwrites an earlier one.
                _eventCharacteristics[wod.Id] = wod;
            }
        }

        private void AddMilestones<T>(IList<T> milestones)
            where T : ScheduledEventMilestoneWod
        {
            for (int i = 0; i < milestones.Count; i++)
            {
                T milestone = milestones[i];
                List<ScheduledEventMilestoneWod> list;
                // Milestones from the solo, alliance and personal arrays go into one list per
                // target characteristic id, in that array order.
                _milestones.TryGetValue(milestone.TargetCharacteristicWodId, out list);

                if (list == null)
                {
                    _milestones[milestone.TargetCharacteristicWodId] = list = new List<ScheduledEventMilestoneWod>();
                }

                list.Add(milestone);
            }
        }

        private void AddRankingRewards(IList<ScheduledEventRankingRewardWod> rewards)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                List<ScheduledEventRankingRewardWod> list;
                _rankingRewards.TryGetValue(rewards[i].TargetCharacteristicWodId, out list);

                if (list == null)
                {
                    _rankingRewards[rewards[i].TargetCharacteristicWodId] = list = new List<ScheduledEventRankingRewardWod>();
                }

                list.Add(rewards[i]);
            }
        }

        public void SetScheduledEvent(ScheduledEvent scheduledEvent)
        {
            // Replaces any model stored under this id, so ranking data kept for it is discarded.
            _events[scheduledEvent.Id.Id] = new ScheduledEventModel().Set(scheduledEvent);
        }

        private void OnServerScheduledEventsUpdatedEvent(ServerScheduledEventsUpdatedEvent eventData)
        {
            _lastEventsQueryTime = TimestampUtil.CurrentTime;
            _events.Clear();

            for (int i = 0; i < eventData.Events.Count; i++)
            {
                ScheduledEvent scheduledEvent = eventData.Events[i];
                SetScheduledEvent(scheduledEvent);
                ScheduledEventTiming timing = scheduledEvent.Timing;
                // With now at 1000, SecondsRelativeToStart 200 and SecondsDuration 500, the
                // candidate is 1300. The smallest candidate wins, and a smaller value from an
                // earlier list is kept because the field goes back to MaxValue only when a request
                // is sent.
                _eventsQueryTime = Math.Min(_eventsQueryTime, TimestampUtil.CurrentTime - timing.SecondsRelativeToStart + timing.SecondsDuration);

                // When several events carry an Mtx payload, the last one in the list sets the
                // price point.
                if (scheduledEvent.Payload != null && scheduledEvent.Payload.Mtx != null)
                    _milestonePricePointId = scheduledEvent.Payload.Mtx.MilestonePricePointId;
            }
            Helper.UpdateEventButton();
        }

        private void OnServerScheduledEventRankingUpdatedEvent(ServerScheduledEventRankingUpdatedEvent eventData)
        {
            // Ranking data can arrive for an id with no stored model; a new model is then created
            // that holds only the ranking and no ScheduledEvent, and the next event list clears it
            // along with all other models.
            var scheduledEvent = GetEventModel(eventData.EventId.Id) ?? new ScheduledEventModel();
            scheduledEvent.Ranking = eventData.Ranking;
            _events[eventData.EventId.Id] = scheduledEvent;
        }

        private void OnServerScheduledEventMemberRankingUpdatedEvent(ServerScheduledEventMemberRankingUpdatedEvent eventData)
        {
            var scheduledEvent = GetEventModel(eventData.EventId.Id) ?? new ScheduledEventModel();
            scheduledEvent.RankingMembers = eventData.Ranking.PlayersInRanking;
            _events[eventData.EventId.Id] = scheduledEvent;
        }

        private void OnServerScheduledEventHistoryUpdatedEvent(ServerScheduledEventHistoryUpdatedEvent eventData)
        {
            _pastEvents = eventData.PastEvents;
            _pastEventsUpdateTime = TimestampUtil.CurrentTime;
        }

        private void UpdateEvents()
        {
            double currentTime = TimestampUtil.CurrentTime;
            
            // Both conditions must hold: the due time has passed and MIN_EVENTS_QUERY_TIME has
            // elapsed since the last list arrived. Resetting to MaxValue first sends one request
            // per due time, and the next list's end times set it again.
            if (currentTime > _eventsQueryTime && currentTime > _lastEventsQueryTime + MIN_EVENTS_QUERY_TIME)
            {
                _eventsQueryTime = double.MaxValue;
                EventsManager.SendEvent<GetScheduledEventsEvent>();
            }
        }

        public void QueryEvents()
        {
            // Makes a request due now; UpdateEvents sends it on its next tick unless the last list
            // arrived less than MIN_EVENTS_QUERY_TIME ago, in which case it waits.
            _eventsQueryTime = TimestampUtil.CurrentTime;
        }

        public ScheduledEventModel GetEventModel(long id)
        {
            ScheduledEventModel eventModel;
            _events.TryGetValue(id, out eventModel);
            return eventModel;
        }

        public ScheduledEvent GetEvent(long id)
        {
            ScheduledEventModel eventModel;
            _events.TryGetValue(id, out eventModel);
            return eventModel != null ? eventModel.ScheduledEvent : null;
        }

        public List<ScheduledEvent> GetEvents()
        {
            var events = new List<ScheduledEvent>();
            foreach (KeyValuePair<long, ScheduledEventModel> kv in _events)
            {
                // Order follows dictionary enumeration, and models created only from ranking data
                // contribute null.
                events.Add(kv.Value.ScheduledEvent);
            }
            return events;
        }

        public List<ScheduledEventHistory> GetPastEvents()
        {
            // Empty list until the first history update arrives.
            return _pastEvents ?? new List<ScheduledEventHistory>(0);
        }

        public double GetPastEventsUpdateTime()
        {
            // Zero until the first history update arrives.
            return _pastEventsUpdateTime;
        }

        public List<ScheduledEventMilestoneWod> GetMilestones(int eventWodId)
        {
            List<ScheduledEventMilestoneWod> milestones;
            _milestones.TryGetValue(eventWodId, out milestones);
            // The validity rule is chosen by the runtime type of the first milestone and applied
            // to every milestone in the list. An unknown id or an empty list gives a new empty
            // list.
            if (milestones != null && milestones.Count > 0)
            {
                Func<ScheduledEventMilestoneWod, bool> validFunc = _milestoneFuncs[milestones[0].GetType()];
                var validList = new List<ScheduledEventMilestoneWod>();
                for (int i = 0; i < milestones.Count; i++)
                {
                    if (validFunc(milestones[i]))
                    {
                        validList.Add(milestones[i]);
                    }
                }
                return validList;
            }
            return new List<ScheduledEventMilestoneWod>(0);
        }
 
        public bool ValidMilestoneSolo(ScheduledEventMilestoneWod milestone)
        {
            var miningRigLevel = Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel();
            var soloMilestone = (ScheduledEventMilestoneSoloWod) milestone;
            // -1 means no cap; otherwise the milestone is valid while the cap is at least the
            // mining rig level. Example: cap 5 is valid at level 5 and invalid at level 6.
            return soloMilestone.MaxMiningRigLevelInclusive == -1 || !(soloMilestone.MaxMiningRigLevelInclusive < miningRigLevel);
        }

        public bool ValidMilestoneAlliance(ScheduledEventMilestoneWod milestone)
        {
            var alliancePowerScore = 0;
            var allianceMilestone = (ScheduledEventMilestoneAllianceWod) milestone;
            // With the score at 0, a cap of -1 or any non-negative cap passes, and other negative
            // caps fail.
            return allianceMilestone.MaxAlliancePowerScoreInclusive == -1 || !(allianceMilestone.MaxAlliancePowerScoreInclusive < alliancePowerScore);
        }

        public bool ValidMilestonePersonal(ScheduledEventMilestoneWod milestone)
        {
            var personalMilestone = (ScheduledEventMilestonePersonalWod) milestone;
            // Same -1 rule, compared against the price point from the last Mtx event; before any
            // such event that id is 0.
            return personalMilestone.MaxPurchasePricePointBoughtInclusive == -1 ||
                  !(personalMilestone.MaxPurchasePricePointBoughtInclusive < _milestonePricePointId);
        }

        /// <summary>
        /// Returns null for an unknown id. Some callers read fields from the result without a null
        /// check.
        /// </summary>
        public EventCharacteristicsWod GetEventCharacteristics(int eventWodId)
        {
            EventCharacteristicsWod characteristics;
            _eventCharacteristics.TryGetValue(eventWodId, out characteristics);
            return characteristics;
        }

        public ScheduledEventRanking GetEventRanking(long id)
        {
            var eventModel = GetEventModel(id);
            // Null both for an unknown id and for a model that has not received ranking data.
            return eventModel != null ? eventModel.Ranking : null;
        }

        public List<RankingPlayer> GetRankingMembers(long id)
        {
            var eventModel = GetEventModel(id);
            return eventModel != null ? eventModel.RankingMembers : null;
        }

        public List<ScheduledEventRankingRewardWod> GetRankingRewards(int eventWodId)
        {
            List<ScheduledEventRankingRewardWod> rankingRewards;
            _rankingRewards.TryGetValue(eventWodId, out rankingRewards);
            // Unknown ids give a new empty list rather than null.
            return rankingRewards ?? new List<ScheduledEventRankingRewardWod>(0);
        }

        public ScheduledEventRankingRewardWod GetRankingRewards(int eventWodId, int rank)
        {
            var list = GetRankingRewards(eventWodId);

            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // UpperInclusive is the smaller rank number and LowerInclusive the larger, and
                    // a rank matches when it lies between them. Example: Upper 4 and Lower 10
                    // match ranks 4 through 10. The first matching entry wins, and no match gives
                    // null.
                    if (rank <= list[i].Ranks.LowerInclusive && rank >= list[i].Ranks.UpperInclusive)
                    {
                        return list[i];
                    }
                }
            }

            return null;
        }
    }
}
