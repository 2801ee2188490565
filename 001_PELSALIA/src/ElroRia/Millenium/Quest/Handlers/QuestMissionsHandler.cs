/*
 * Keeps a client-side cache of missions, grouped first by mission type and then by mission state,
 * and keeps it in step with server events delivered through EventsManager. Server handlers
 * replace, merge or move cached entries and adjust the open and finished counters, then broadcast
 * a single reused MissionsUpdatedEvent so views can read the cache again through the query
 * methods. The refresh countdown is stored as a number of seconds plus the realtimeSinceStartup at
 * which it arrived, and every time UpdateTimer sets it, the daily and alliance refresh reminders
 * are rescheduled. Started missions get a local reminder for their remaining seconds. Leaving or
 * disbanding an alliance, losing the connection and logging in clear all or part of the cache. No
 * server event reaches this handler until AddListeners has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Missions;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Quest.Data;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Handlers
{
    /// <summary>
    /// Mission handler built on QuestHandler; only its overrides and the event handlers registered
    /// below feed it data.
    /// </summary>
    public class QuestMissionsHandler : QuestHandler
    {
        #region public members

        public QuestMissionsHandler()
        {
        }

        public float TimeUntilRefreshMissions
        {
            get
            {
                // Reading this property can reset the cache and send a new MissionsQueryEvent.
                // Example: 30 s received at realtime 100 gives 30 + 100 - 140 = -10 at realtime
                // 140, so it fires.
                if (TimerUntilRefresh < 0 && _missionResponseFromServer != null)
                {
                    ResetMissions();

                    // server sent the mission response and we did not request a refresh, therefore we request it ourselves
                    _missionResponseFromServer = null;
                    EventsManager.SendEvent(new MissionsQueryEvent().Set(MissionType.None));
                }
                return TimerUntilRefresh;
            }
        }

        /// <summary>
        /// Lowers only the counter that matches the type and never below zero; None or any other
        /// type leaves both counters unchanged.
        /// </summary>
        private void UpdateOpenMissionCounter(MissionType missionType)
        {
            //User has started a new mission, so availability must decrease
            OpenDailyMissions = missionType == MissionType.Daily && OpenDailyMissions > 0 ? OpenDailyMissions - 1 : OpenDailyMissions;
            OpenAllianceMissions = missionType == MissionType.Alliance && OpenAllianceMissions > 0 ? OpenAllianceMissions - 1 : OpenAllianceMissions;
        }

        public int OpenDailyMissions { get; private set; }
        public int OpenAllianceMissions { get; private set; }
        /// <summary>
        /// Server-reported totals, used by GetCompletedQuestsCount when the cache has no finished
        /// list for a type.
        /// </summary>
        int FinishedAllianceMissions { get; set; }
        int FinishedDailyMissions { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Missions are not fed from Quests data, so these overrides leave the cache untouched.
        /// </summary>
        public override void UpdateQuests(Data.Quests quests, bool ignoreUnchanged = true)
        {
        }

        public override void UpdateQuestsNotice(Data.Quests quests)
        {
        }

        /// <summary>
        /// Every listener added here has a matching removal in RemoveListeners; keep both lists in
        /// step when adding events.
        /// </summary>
        public override void AddListeners()
        {
            EventsManager.AddListener<ServerMissionsUpdatedEvent>(OnServerMissionsUpdatedEvent);
            EventsManager.AddListener<ServerOpenMissionsUpdatedEvent>(OnServerOpenMissionsUpdatedEvent);
            EventsManager.AddListener<ServerStartedMissionQueryEvent>(OnServerStartedMissionQueryEvent);
            EventsManager.AddListener<ServerCollectedMissionEvent>(OnServerCollectedMissionEvent);
            EventsManager.AddListener<ServerRefreshedMissionsQueryEvent>(OnServerRefreshedMissionsQueryEvent);
            EventsManager.AddListener<MissionTaskUpdatedEvent>(OnMissionTaskUpdatedEvent);
            EventsManager.AddListener<ServerMissionTimeSkippedEvent>(OnServerMissionTimeSkippedEvent);
            EventsManager.AddListener<AllianceLeftEvent>(OnAllianceLeftEvent);
            EventsManager.AddListener<DisbandedAllianceEvent>(OnDisbandedAllianceEvent);
            EventsManager.AddListener<ServerInitializeStartedMissionsEvent>(OnServerInitializeStartedMissionsEvent);
            EventsManager.AddListener<ConnectionLostEvent>(OnConnectionLostEvent);
            EventsManager.AddListener<LoginSuccessEvent>(OnLoginSuccessEvent);
            base.AddListeners();
        }

        public override void RemoveListeners()
        {
            EventsManager.RemoveListener<ServerMissionsUpdatedEvent>(OnServerMissionsUpdatedEvent);
            EventsManager.RemoveListener<ServerOpenMissionsUpdatedEvent>(OnServerOpenMissionsUpdatedEvent);
            EventsManager.RemoveListener<ServerStartedMissionQueryEvent>(OnServerStartedMissionQueryEvent);
            EventsManager.RemoveListener<ServerCollectedMissionEvent>(OnServerCollectedMissionEvent);
            EventsManager.RemoveListener<ServerRefreshedMissionsQueryEvent>(OnServerRefreshedMissionsQueryEvent);
            EventsManager.RemoveListener<MissionTaskUpdatedEvent>(OnMissionTaskUpdatedEvent);
            EventsManager.RemoveListener<ServerMissionTimeSkippedEvent>(OnServerMissionTimeSkippedEvent);
            EventsManager.RemoveListener<AllianceLeftEvent>(OnAllianceLeftEvent);
            EventsManager.RemoveListener<DisbandedAllianceEvent>(OnDisbandedAllianceEvent);
            EventsManager.RemoveListener<ServerInitializeStartedMissionsEvent>(OnServerInitializeStartedMissionsEvent);
            EventsManager.RemoveListener<ConnectionLostEvent>(OnConnectionLostEvent);
            EventsManager.RemoveListener<LoginSuccessEvent>(OnLoginSuccessEvent);
            base.RemoveListeners();
        }

        /// <summary>
        /// The cache, counters and timer are all zeroed. UpdateTimer(0) cancels the refresh
        /// reminders and schedules none, because zero seconds fails its positive check.
        /// </summary>
        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            ResetMissions();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            ResetMissions();
        }

        /// <summary>
        /// Merges the started missions into the cache without clearing it first. Recording the
        /// event arms the expiry query in TimeUntilRefreshMissions, and the None type tells
        /// listeners to redraw every type.
        /// </summary>
        void OnServerInitializeStartedMissionsEvent(ServerInitializeStartedMissionsEvent eventData)
        {
            _missionResponseFromServer = eventData;
            UpdateTimer(eventData.MissionRefreshSecondsRemaining);
            UpdateMissions(eventData.StartedMissions);
            EventsManager.SendEvent(_missionsUpdateEvent.Set(MissionType.None));
        }

        /// <summary>
        /// A full list for one type, or for all types when the type is None, replaces that part of
        /// the cache.
        /// </summary>
        void OnServerMissionsUpdatedEvent(ServerMissionsUpdatedEvent eventData)
        {
            _missionResponseFromServer = eventData;
            UpdateTimer(eventData.SecondsUntilRefresh);
            UpdateMissionsByState(eventData.Type, eventData.MissionList);
        }

        /// <summary>
        /// Sets the countdown directly rather than through UpdateTimer, so refresh reminders are
        /// not rescheduled here and the recorded response is left as it was.
        /// </summary>
        void OnServerOpenMissionsUpdatedEvent(ServerOpenMissionsUpdatedEvent eventData)
        {
            _timeUntilRefresh = eventData.SecondsUntilRefresh;
            OpenDailyMissions = eventData.OpenDailyMissions;
            OpenAllianceMissions = eventData.OpenAllianceMissions;
            _timeAtLastUpdate = Time.realtimeSinceStartup;

            FinishedAllianceMissions = eventData.FinishedAllianceMissions;
            FinishedDailyMissions = eventData.FinishedDailyMissions;

            EventsManager.SendEvent<OpenMissionsUpdatedEvent>();
        }

        /// <summary>
        /// Moves the mission from Open to Started, lowers the open counter, schedules its finish
        /// reminder and then sends both the generic update and StartedMissionQueryEvent.
        /// </summary>
        void OnServerStartedMissionQueryEvent(ServerStartedMissionQueryEvent eventData)
        {
            UpdateMissionState(eventData.Mission, MissionState.Open, MissionState.Started);
            UpdateOpenMissionCounter(eventData.Mission.Type);
            UpdateLocalNotification(eventData.Mission.Type, eventData.Mission);
            EventsManager.SendEvent(_missionsUpdateEvent.Set(eventData.Mission.Type));
            EventsManager.SendEvent(new StartedMissionQueryEvent().Set(eventData.Mission.Type));
        }

        void OnServerRefreshedMissionsQueryEvent(ServerRefreshedMissionsQueryEvent eventData)
        {
            UpdateMissionsByState(eventData.Type, eventData.MissionList);
        }

        /// <summary>
        /// The reward notice comes first because ShowRewardCollectedNotification looks the mission
        /// up in the Finished list that this method then removes it from.
        /// </summary>
        void OnServerCollectedMissionEvent(ServerCollectedMissionEvent eventData)
        {
            ShowRewardCollectedNotification(eventData.MissionType, eventData.MissionId);

            // When the type or its Finished list is not cached, the method returns before either
            // broadcast.
            if (!_missionsByTypeByState.ContainsKey(eventData.MissionType) || !_missionsByTypeByState[eventData.MissionType].ContainsKey(MissionState.Finished))
            {
                return;
            }

            MissionData mission = FindMissionInList(eventData.MissionType, MissionState.Finished, eventData.MissionId);
            if (mission != null)
            {
                _missionsByTypeByState[eventData.MissionType][MissionState.Finished].Remove(mission);
            }

            EventsManager.SendEvent(_missionsUpdateEvent.Set(eventData.MissionType));
            EventsManager.SendEvent(new CollectedMissionEvent().Set(eventData.MissionType));
        }

        /// <summary>
        /// Moves the mission out of Started into whatever state the server reports.
        /// UpdateLocalNotification then cancels its reminder and schedules a new one only if the
        /// mission is still Started.
        /// </summary>
        void OnServerMissionTimeSkippedEvent(ServerMissionTimeSkippedEvent eventData)
        {
            UpdateMissionState(eventData.Mission, MissionState.Started, eventData.Mission.State);
            UpdateLocalNotification(eventData.Type, eventData.Mission);
            if (eventData.Mission.State == MissionState.Finished)
            {
                EventsManager.SendEvent(new CompleteMissionEvent().Set(eventData.Mission.Id));
            }
            EventsManager.SendEvent(_missionsUpdateEvent.Set(eventData.Type));
        }

        /// <summary>
        /// Task types other than the two known strings convert to None and are ignored. The handler
        /// acts only on a finished task or a null task.
        /// </summary>
        void OnMissionTaskUpdatedEvent(MissionTaskUpdatedEvent eventData)
        {
            MissionType missionType = ConvertToMissionType(eventData.MissionTaskType);

            if (missionType == MissionType.None)
            {
                return;
            }

            if (eventData.MissionTask == null || eventData.MissionTask.IsFinished)
            {
                int missionQuality = 0;
                MissionData mission;
                // For a single type this is the cached list itself. missions[0] is read before
                // UpdateMissionState removes it from that same list.
                List<MissionData> missions = GetMissionsByTypeAndState(missionType, MissionState.Started);
                if (missions.Count > 0)
                {
                    missionQuality = missions[0].Quality;
                    mission = missions[0];
                    UpdateMissionState(mission, MissionState.Started, MissionState.Finished);
                }
                else
                {
                    // A non-empty result means the Finished list exists for this type, because a
                    // missing list gives a fresh empty one. FindMissionInList below relies on
                    // that, since it indexes the dictionary directly.
                    missions = GetMissionsByTypeAndState(missionType, MissionState.Finished);
                    if (missions.Count > 0 && eventData.MissionTask != null)
                    {
                        mission = FindMissionInList(missionType, MissionState.Finished,
                            eventData.MissionTask.UniqueIdPerType);

                        missionQuality = mission != null ? mission.Quality : 0;
                    }
                }

                // When no mission is found, the notice is still shown, with quality 0.
                ShowFinishedNotification(missionType, missionQuality);
                EventsManager.SendEvent(_missionsUpdateEvent.Set(missionType));
            }
        }

        /// <summary>
        /// Leaving an alliance and disbanding one both drop only the alliance part of the cache.
        /// </summary>
        private void OnAllianceLeftEvent(AllianceLeftEvent eventData)
        {
            ResetAllianceMissions();
        }
        private void OnDisbandedAllianceEvent(DisbandedAllianceEvent eventData)
        {
            ResetAllianceMissions();
        }

        #endregion

        #region private members

        private float TimerUntilRefresh
        {
            // Stored seconds minus the real time elapsed since they were stored. Example: 60 s
            // stored at realtime 10 reads 60 + 10 - 25 = 45 at realtime 25. The value goes
            // negative once the countdown has passed.
            get { return _timeUntilRefresh + _timeAtLastUpdate - Time.realtimeSinceStartup; }
        }
        
        private float _timeUntilRefresh;
        private float _timeAtLastUpdate;
        /// <summary>
        /// Last server event that carried a refresh time. Non-null means an expired countdown
        /// should request new missions.
        /// </summary>
        private GameEvent _missionResponseFromServer;
        /// <summary>
        /// Type, then state, then a list of missions. These lists are the same instances that
        /// GetMissionsBySingleTypeAndState and GetMissionsByTypeAndState return for a single type.
        /// </summary>
        private readonly Dictionary<MissionType, Dictionary<MissionState, List<MissionData>>> _missionsByTypeByState = new Dictionary<MissionType, Dictionary<MissionState, List<MissionData>>>();
        /// <summary>
        /// One instance is reused for every broadcast, and Set changes its type in place, so a
        /// listener that keeps it sees the latest type.
        /// </summary>
        private readonly MissionsUpdatedEvent _missionsUpdateEvent = new MissionsUpdatedEvent();

        #region update missions

        private void UpdateTimer(int timeUntilRefresh)
        {
            // The receive time is stored with the seconds so that TimerUntilRefresh can count down
            // without further updates.
            _timeUntilRefresh = timeUntilRefresh;
            _timeAtLastUpdate = Time.realtimeSinceStartup;
            ScheduleRefreshNotification(MissionType.Daily, timeUntilRefresh);
            ScheduleRefreshNotification(MissionType.Alliance, timeUntilRefresh);
        }

        /// <summary>
        /// Clears the cache and all four counters, then zeroes the timer, which also cancels both
        /// refresh reminders.
        /// </summary>
        private void ResetMissions()
        {
            _missionsByTypeByState.Clear();
            OpenDailyMissions = 0;
            OpenAllianceMissions = 0;
            FinishedAllianceMissions = 0;
            FinishedDailyMissions = 0;
            UpdateTimer(0);
        }

        private void ResetAllianceMissions()
        {
            // A null mission makes UpdateLocalNotification cancel the pending alliance reminder.
            // This reset sends OpenMissionsUpdatedEvent, not MissionsUpdatedEvent.
            UpdateLocalNotification(MissionType.Alliance, null);
            OpenAllianceMissions = 0;
            FinishedAllianceMissions = 0;
            _missionsByTypeByState.Remove(MissionType.Alliance);
            EventsManager.SendEvent<OpenMissionsUpdatedEvent>();
        }

        /// <summary>
        /// Both the type key and the state key must exist, or the indexers throw. The result is -1
        /// when no mission has this Id.
        /// </summary>
        private int FindMissionIndexInList(MissionType missionType, MissionState missionState, long missionId)
        {
            return _missionsByTypeByState[missionType][missionState].FindIndex(data => data.Id == missionId);
        }

        /// <summary>
        /// Same key precondition as above; returns null when the Id is absent.
        /// </summary>
        private MissionData FindMissionInList(MissionType missionType, MissionState missionState, long missionId)
        {
            return _missionsByTypeByState[missionType][missionState].Find(data => data.Id == missionId);
        }

        /// <summary>
        /// Writes newState onto the mission, stores it in the newState list (replacing an entry
        /// with the same Id or appending), then removes the same Id from the oldState list.
        /// Example: mission 7 going Open to Started is stored under Started and taken out of Open.
        /// </summary>
        private void UpdateMissionState(MissionData missionData, MissionState oldState, MissionState newState)
        {
            if (_missionsByTypeByState.ContainsKey(missionData.Type))
            {
                missionData.State = newState;
                if (!_missionsByTypeByState[missionData.Type].ContainsKey(newState))
                {
                    _missionsByTypeByState[missionData.Type][newState] = new List<MissionData>();
                }
                int index = FindMissionIndexInList(missionData.Type, newState, missionData.Id);
                if (index >= 0)
                {
                    _missionsByTypeByState[missionData.Type][newState][index] = missionData;
                }
                else
                {
                    _missionsByTypeByState[missionData.Type][newState].Add(missionData);
                }
                
                // When both states are the same, the entry was just stored in that list, and a
                // removal would delete it again.
                if (oldState == newState)
                {
                    return;
                }

                if (_missionsByTypeByState[missionData.Type].ContainsKey(oldState))
                {
                    MissionData currentMission = FindMissionInList(missionData.Type, oldState, missionData.Id);
                    if (currentMission != null)
                    {
                        _missionsByTypeByState[missionData.Type][oldState].Remove(currentMission);
                    }
                }
            }
            else
            {
                // When the type is not cached, a new branch is created holding only this mission,
                // under newState. The mission's own State field is not changed on this path.
                _missionsByTypeByState[missionData.Type] = new Dictionary<MissionState, List<MissionData>>();
                _missionsByTypeByState[missionData.Type][newState] = new List<MissionData>{ missionData };
            }
        }

        private void UpdateMissionsByState(MissionType type, List<MissionData> missionDatas)
        {
            // None wipes the whole cache. A specific type clears its state lists but keeps its
            // key. Missions in the list whose Type differs are still added, without clearing their
            // branch.
            if (type == MissionType.None)
            {
                _missionsByTypeByState.Clear();
            }
            else if (_missionsByTypeByState.ContainsKey(type))
            {
                _missionsByTypeByState[type].Clear();
            }

            // Appends without checking Ids, so the same Id listed twice is cached twice; each
            // mission also refreshes its type's local reminder.
            for (int i = 0; i < missionDatas.Count; i++)
            {
                if (!_missionsByTypeByState.ContainsKey(missionDatas[i].Type))
                {
                    _missionsByTypeByState[missionDatas[i].Type] = new Dictionary<MissionState, List<MissionData>>();
                }

                if (!_missionsByTypeByState[missionDatas[i].Type].ContainsKey(missionDatas[i].State))
                {
                    _missionsByTypeByState[missionDatas[i].Type][missionDatas[i].State] = new List<MissionData>();
                }

                _missionsByTypeByState[missionDatas[i].Type][missionDatas[i].State].Add(missionDatas[i]);
                UpdateLocalNotification(missionDatas[i].Type, missionDatas[i]);
            }

            EventsManager.SendEvent(_missionsUpdateEvent.Set(type));
        }

        /// <summary>
        /// Merges by Id within each mission's own state list. An entry with the same Id under a
        /// different state is left in place.
        /// </summary>
        private void UpdateMissions(List<MissionData> missions)
        {
            for (int i = 0; i < missions.Count; i++)
            {
                if (!_missionsByTypeByState.ContainsKey(missions[i].Type))
                {
                    _missionsByTypeByState.Add(missions[i].Type, new Dictionary<MissionState, List<MissionData>>());
                }

                if (!_missionsByTypeByState[missions[i].Type].ContainsKey(missions[i].State))
                {
                    _missionsByTypeByState[missions[i].Type][missions[i].State] = new List<MissionData>();
                }

                int index = FindMissionIndexInList(missions[i].Type, missions[i].State, missions[i].Id);
                if (index >= 0)
                {
                    _missionsByTypeByState[missions[i].Type][missions[i].State][index] = missions[i];
                }
                else
                {
                    _missionsByTypeByState[missions[i].Type][missions[i].State].Add(missions[i]);
                }
            }
        }

        private List<MissionData> GetMissionsBySingleTypeAndState(MissionType type, MissionState missionState)
        {
            // Returns the live cached list when it exists, otherwise a new empty one. Changing the
            // result changes the cache only in the first case.
            List<MissionData> missions = new List<MissionData>();
            if (_missionsByTypeByState.ContainsKey(type) && _missionsByTypeByState[type].ContainsKey(missionState))
            {
                missions = _missionsByTypeByState[type][missionState];
            }

            return missions;
        }

        #endregion

        public void ShowRewardCollectedNotification(MissionType type, long missionId)
        {
            // Nothing is shown unless the mission is still in the cached Finished list. Any type
            // other than Daily uses the alliance notification.
            MissionData mission = GetMissionsBySingleTypeAndState(type, MissionState.Finished).Find(data => data.Id == missionId);
            if (mission == null)
            {
                return;
            }
            int notificationId = type == MissionType.Daily
                ? Systems.Get<QuestsSystem>().NotificationDailyMissionCollected.Id
                : Systems.Get<AllianceSystem>().NotificationAllianceMissionCollected.Id;

            QuestSystem.QuestSystemHelper.ShowRewardsNotification(notificationId, mission.RewardList);
        }

        private void ShowFinishedNotification(MissionType type, int quality)
        {
            int notificationId = type == MissionType.Daily
                ? Systems.Get<QuestsSystem>().NotificationDailyMissionFinished.Id
                : Systems.Get<AllianceSystem>().NotificationAllianceMissionFinished.Id;

            // The quality number is formatted through VeinQuality, and that text is then passed
            // through localization.
            string missionName = Systems.Get<IAffixesHolder>().Affixes.VeinQuality.Format(quality);
            string localizedString = Systems.Get<LocalizationSystem>().Text(missionName);

            EventsManager.SendEvent(new NotificationEvent(notificationId, localizedString));
        }

        public void ScheduleLocalNotification(MissionData mission)
        {
            // Any type other than Daily takes the alliance resource and notification type.
            int resourceId = mission.Type == MissionType.Daily
                ? Systems.Get<QuestsSystem>().NotificationDailyMissionFinished.Id
                : Systems.Get<AllianceSystem>().NotificationAllianceMissionFinished.Id;

            LocalNotificationType missionType = mission.Type == MissionType.Daily
                ? LocalNotificationType.DAILYMISSION
                : LocalNotificationType.ALLIANCEMISSION;

            // The reminder fires after the mission's SecondsRemaining; its text names the quality as
            // the in-game notice does.
            string missionName = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.VeinQuality.Format(mission.Quality));
            ScheduleLocalNotificationEvent scheduleEvent = new ScheduleLocalNotificationEvent().Set(resourceId, missionType, mission.SecondsRemaining, missionName);
            EventsManager.SendEvent(scheduleEvent);
        }

        protected void UpdateLocalNotification(MissionType missionType, MissionData mission)
        {
            // Reminders are cancelled by notification type, so at most one finish reminder per
            // type is left pending by this method.
            LocalNotificationType localNotificationType = missionType == MissionType.Daily
                ? LocalNotificationType.DAILYMISSION
                : LocalNotificationType.ALLIANCEMISSION;

            // A null mission only cancels the reminder for the type.
            if (mission == null)
            {
                EventsManager.SendEvent(new CancelLocalNotificationEvent(localNotificationType));
                return;
            }

            if (mission.State == MissionState.Open)
            {
                // mission is restarted => no notification at all
                return;
            }

            // Finished and other non-Open states only cancel the reminder; Started cancels it and
            // then schedules a fresh one.
            EventsManager.SendEvent(new CancelLocalNotificationEvent(localNotificationType));
            if (mission.State == MissionState.Started)
            {
                ScheduleLocalNotification(mission);
            }
        }

        private static void ScheduleRefreshNotification(MissionType missionType, long secondsRemaining)
        {
            LocalNotificationType localNotificationType = missionType == MissionType.Daily
                ? LocalNotificationType.DAILYMISSIONREFRESH
                : LocalNotificationType.ALLIANCEMISSIONREFRESH;

            // The old refresh reminder is always cancelled first. A new one is scheduled only for
            // a positive number of seconds, so zero or less leaves none.
            EventsManager.SendEvent(new CancelLocalNotificationEvent(localNotificationType));
            int resourceId = missionType == MissionType.Daily
                ? Systems.Get<QuestsSystem>().NotificationDailyMissionsRefreshed.Id
                : Systems.Get<AllianceSystem>().NotificationAllianceMissionsRefreshed.Id;

            if (secondsRemaining > 0)
            {
                ScheduleLocalNotificationEvent scheduleEvent = new ScheduleLocalNotificationEvent().Set(resourceId, localNotificationType, secondsRemaining);
                EventsManager.SendEvent(scheduleEvent);
            }
        }

        public override int GetCompletedQuestsCount()
        {
            int count = 0;

            // For each cached type, the Finished list count is used when that list exists,
            // otherwise the server counter. Example: Daily with 2 finished plus Alliance with no
            // Finished list and FinishedAllianceMissions 3 gives 5.
            foreach (var kvp in _missionsByTypeByState)
            {
                List<MissionData> value;
                if (kvp.Value.TryGetValue(MissionState.Finished, out value))
                {
                    count += value.Count;
                }
                else
                {
                    count += kvp.Key == MissionType.Daily
                            ? FinishedDailyMissions
                            : kvp.Key == MissionType.Alliance
                                ? FinishedAllianceMissions
                                : 0;
                }
            }
            // With an empty cache the loop added nothing, so the two server counters are summed
            // instead.
            if (_missionsByTypeByState.Count <= 0)
            {
                count = FinishedDailyMissions + FinishedAllianceMissions;
            }

            return count;
        }

        public int GetCompletedQuestsCount(MissionType missionType)
        {
            int count = 0;
            // A cached type with no Finished list returns 0 rather than its server counter.
            if (_missionsByTypeByState.ContainsKey(missionType))
            {
                List<MissionData> value;
                if (_missionsByTypeByState[missionType].TryGetValue(MissionState.Finished, out value))
                {
                    count = value.Count;
                }
            }
            else
            {
                count = missionType == MissionType.Daily
                    ? FinishedDailyMissions
                    : missionType == MissionType.Alliance
                        ? FinishedAllianceMissions
                        : 0;
            }

            return count;
        }

        public MissionType ConvertToMissionType(string taskType)
        {
            // The comparison is exact and case-sensitive; any other string gives None.
            return taskType == "DAILYMISSION"
                ? MissionType.Daily
                : taskType == "ALLIANCEMISSION"
                    ? MissionType.Alliance
                    : MissionType.None;
        }

        public MissionType ConvertToMissionType(QuestType questType)
        {
            return questType == QuestType.DailyMissions
                ? MissionType.Daily
                : questType == QuestType.AllianceMissions
                    ? MissionType.Alliance
                    : MissionType.None;
        }

        /// <summary>
        /// Joins the state lists in MissionStateDisplayOrder; states absent from that order are
        /// left out. Each list is sorted in place in the cache.
        /// </summary>
        public List<MissionData> GetMissionsByType(MissionType type)
        {
            List<MissionData> missions = new List<MissionData>();

            if (!_missionsByTypeByState.ContainsKey(type))
            {
                return missions;
            }

            for (int i = 0; i < QuestSystem.QuestSystemHelper.MissionStateDisplayOrder.Count; i++)
            {
                MissionState missionState = QuestSystem.QuestSystemHelper.MissionStateDisplayOrder[i];
                List<MissionData> list;
                if (!_missionsByTypeByState[type].TryGetValue(missionState, out list))
                {
                    continue;
                }
                // Orders by quality from high to low, then by remaining seconds from low to high,
                // then by Id from low to high.
                list.Sort((a, b) => b.Quality != a.Quality
                    ? b.Quality.CompareTo(a.Quality)
                    : a.SecondsRemaining != b.SecondsRemaining
                        ? a.SecondsRemaining.CompareTo(b.SecondsRemaining)
                        : a.Id.CompareTo(b.Id));
                missions.AddRange(list);
            }
            return missions;
        }

        public List<MissionData> GetMissionsByTypeAndState(MissionType type, MissionState missionState)
        {
            List<MissionData> missions = new List<MissionData>();
            // None builds a new list with Alliance missions first, then Daily. A single type
            // returns the live cached list.
            if (type == MissionType.None)
            {
                missions.AddRange(GetMissionsBySingleTypeAndState(MissionType.Alliance, missionState));
                missions.AddRange(GetMissionsBySingleTypeAndState(MissionType.Daily, missionState));
            }
            else
            {
                missions = GetMissionsBySingleTypeAndState(type, missionState);
            }

            return missions;
        }

        public bool IsNoMissionOngoing(MissionType missionType)
        {
            // Returns false when the type is not cached at all, and true only when it is cached
            // and has no started missions.
            return _missionsByTypeByState.ContainsKey(missionType) && (!_missionsByTypeByState[missionType].ContainsKey(MissionState.Started) || _missionsByTypeByState[missionType][MissionState.Started].Count <= 0);
        }

        public int GetReadyMissionsCount(MissionType missionType)
        {
            // The result is the larger of the cached open count and the server counter. Example:
            // counter 3 with 1 cached gives 3; counter 3 with 4 cached gives 4.
            List<MissionData> missionDatas = GetMissionsByTypeAndState(missionType, MissionState.Open);
            int maximumAllowedMissionsOfType = 0;
            switch (missionType)
            {
                case MissionType.None:
                    maximumAllowedMissionsOfType = OpenAllianceMissions + OpenDailyMissions;
                    break;
                case MissionType.Alliance:
                    maximumAllowedMissionsOfType = OpenAllianceMissions;
                    break;
                case MissionType.Daily:
                    maximumAllowedMissionsOfType = OpenDailyMissions;
                    break;
            }
            
            if (missionDatas.Count <= 0 || missionDatas.Count < maximumAllowedMissionsOfType)
            {
                return maximumAllowedMissionsOfType;
            }

            // Asks the cache again, so the value is the same as missionDatas.Count.
            return GetMissionsByTypeAndState(missionType, MissionState.Open).Count;
        }

        #endregion
    }
}
