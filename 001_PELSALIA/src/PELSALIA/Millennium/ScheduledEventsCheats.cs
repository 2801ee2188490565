/*
 * Registers developer console commands that fake scheduled-event server traffic. Each command
 * builds events, rankings, histories, progress or end notices, or flips the MTX boost flag. It
 * then sends the result through EventsManager as the same server event types the game handles, so
 * listeners such as MtxEventHelper react as they would to real data. Most commands start from
 * ScheduledEventsSystem.GetEvents or from EventsMetadata. AddEventScore resolves typed event names
 * through a name-to-id table built when the commands are registered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Events;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using ReadOnlyAttribute = ElroRia.Moonshots.Shared.ReadOnlyAttribute;

namespace PELSALIA.Millennium
{
    public static class ScheduledEventsCheats
    {
        /// <summary>
        /// Each fake ranking list has this many entries, and RANKING_OFFSET makes positions start
        /// at 1 instead of 0.
        /// </summary>
        const int FAKE_RANKING_COUNT = 50;
        const int RANKING_OFFSET = 1;

        /// <summary>
        /// Matches every character that is not an ASCII letter or digit; GetSimplifiedName deletes
        /// them, so "Mining Rush!" becomes "MiningRush".
        /// </summary>
        static Regex _alphanumericRegex = new Regex("[^a-zA-Z0-9]");
        /// <summary>
        /// Filled when the commands are registered; its keys are compared case-insensitively.
        /// </summary>
        static Dictionary<string, int> _cheatEvents;

        static string GetSimplifiedName(string inputName)
        {
            return _alphanumericRegex.Replace(inputName, string.Empty);
        }

        /// <summary>
        /// The Conditional attributes make calls to this method take effect only when UNITY_EDITOR,
        /// DEVELOPMENT_BUILD or DEBUG is defined for the calling code.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG")]
        public static void AddCheats()
        {
            CommandHandlers.RegisterCommandHandler(CheatAddFakeEvents, "AddFakeEvents");
            CommandHandlers.RegisterCommandHandler(CheatAddFakeEventsRankings, "AddFakeEventsRankings");
            CommandHandlers.RegisterCommandHandler(CheatScheduledEventEnd, "FakeEventEnd");
            CommandHandlers.RegisterCommandHandler(CheatScheduledEventProgress, "FakeEventProgress");
            CommandHandlers.RegisterCommandHandler(CheatAddFakeEventsHistory, "AddFakeEventsHistory");
            CommandHandlers.RegisterCommandHandler(CheatClearEvents, "ClearEvents");
            CommandHandlers.RegisterCommandHandler(CheatMtxBoostStart, "FakeMtxBoostStart");
            CommandHandlers.RegisterCommandHandler(CheatMtxBoostStop, "FakeMtxBoostStop");

            // Event names for autocomplete are read from EventsMetadata once, at this call, so the
            // metadata must already be loaded.
            RegisterAddEventScoreCheatCommandHandler();
        }

        /// <summary>
        /// Builds one fake event for each characteristic that has milestones and sends them
        /// together as a full event list. Alliance events get a member ranking, and Personal events
        /// get an MTX payload that is already boosted.
        /// </summary>
        static void CheatAddFakeEvents()
        {
            var scheduledEvents = Systems.Get<ScheduledEventsSystem>();
            var metaData = Systems.Get<ScheduledEventsSystem>().EventsMetadata;
            var result = new List<ScheduledEvent>(metaData.EventCharacteristics.Length);

            for (int i = 0; i < metaData.EventCharacteristics.Length; i++)
            {
                var eventCharacteristicWod = metaData.EventCharacteristics[i];

                if (scheduledEvents.GetMilestones(eventCharacteristicWod.Id).Count == 0)
                {
                    continue;
                }

                var fakeEvent = new ScheduledEvent
                {
                    Id = new ScheduledEventId { EventCharacteristicWodId = eventCharacteristicWod.Id, Id = (long)TimestampUtil.CurrentTime + i },
                    Ranking = new ScheduledEventSimpleRanking { EventPoints = MockUtilities.Random(0, 1000), EventRank = MockUtilities.Random(0, 10) },
                    Timing = new ScheduledEventTiming
                    {
                        SecondsDuration = 60 * MockUtilities.Random(15, 60),
                        SecondsRelativeToStart = 60 * MockUtilities.Random(-5, 5)
                    },
                };

                if (eventCharacteristicWod.EventType == EventCharacteristicsType.Alliance)
                {
                    fakeEvent.AllianceData = new ScheduledEventAllianceData { TopAllianceMemberRankings = GetFakeRankingPlayerList() };
                }

                if (eventCharacteristicWod.EventType == EventCharacteristicsType.Personal)
                {
                    fakeEvent.Payload = new ScheduledEventPayload
                    {
                        Mtx = new MtxPayload
                        {
                            IsBoosted = true
                        }
                    };
                }

                result.Add(fakeEvent);
            }

            EventsManager.SendEvent<ServerScheduledEventsUpdatedEvent>(new ServerScheduledEventsUpdatedEvent().Set(result));
        }

        /// <summary>
        /// Sends one ranking update per current event, each with its own freshly generated players
        /// and alliances.
        /// </summary>
        static void CheatAddFakeEventsRankings()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var events = scheduledEventsSystem.GetEvents();

            for (int i = 0; i < events.Count; i++)
            {
                var eventRanking = new ScheduledEventRanking
                {
                    PlayersInRanking = GetFakeRankingPlayerList(),
                    AlliancesInRanking = GetFakeRankingAllianceList()
                };

                var pEvent = events[i];
                EventsManager.SendEvent<ServerScheduledEventRankingUpdatedEvent>(new ServerScheduledEventRankingUpdatedEvent().Set(pEvent.Id, eventRanking));
            }
        }

        static void CheatScheduledEventEnd()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var events = scheduledEventsSystem.GetEvents();

            // The loop advances i only when nothing was removed, because RemoveAt shifts the next
            // event into slot i. Events without characteristics and Personal events are dropped,
            // so only the other kinds can be ended.
            for (int i = 0; i < events.Count;)
            {
                var characteristic = scheduledEventsSystem.GetEventCharacteristics(events[i].Id.EventCharacteristicWodId);
                if (characteristic == null || characteristic.EventType == EventCharacteristicsType.Personal)
                {
                    events.RemoveAt(i);
                    continue;
                }

                i++;
            }

            if (events.Count > 0)
            {
                // Range with integer arguments excludes the upper bound, so the result is always a
                // valid index.
                var randomChoice = UnityEngine.Random.Range(0, events.Count);
                var endEventsNotice = new EventRankingEndUpdateNotice
                {
                    EndedEvent = events[randomChoice].Id,
                    Ranking = new ScheduledEventSimpleRanking
                    {
                        EventRank = (1)
                    }
                };

                EventsManager.SendEvent<ServerScheduledEventEndEvent>(new ServerScheduledEventEndEvent().Set(endEventsNotice));
            }
        }

        /// <summary>
        /// Picks one random event and changes its Ranking in place, then sends that same event
        /// object in a progress notice. It returns without sending if the event has no
        /// characteristics or no milestones.
        /// </summary>
        static void CheatScheduledEventProgress()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var events = scheduledEventsSystem.GetEvents();

            if (events.Count > 0)
            {
                var randomChoice = UnityEngine.Random.Range(0, events.Count);
                var eventCharacteristics = scheduledEventsSystem.GetEventCharacteristics(events[randomChoice].Id.EventCharacteristicWodId);
                if (eventCharacteristics == null)
                {
                    return;
                }

                var milestones = scheduledEventsSystem.GetMilestones(eventCharacteristics.Id);
                if (milestones.Count == 0)
                {
                    return;
                }

                // Example: if the last milestone requires 500 points, 501 is passed to
                // MockUtilities.Random as the points value.
                var newPoints = (long) ListExtensions.Last(milestones).CumulativePointsRequired + 1;

                events[randomChoice].Ranking = new ScheduledEventSimpleRanking
                {
                    EventPoints = (long)MockUtilities.Random((float)newPoints),
                    EventRank = 0,
                };
                var progressUpdateNotice = new EventProgressNotice
                {
                    Event = events[randomChoice]
                };

                EventsManager.SendEvent<ScheduledEventProgressEvent>(new ScheduledEventProgressEvent().Set(progressUpdateNotice));
            }
        }

        /// <summary>
        /// Wraps every current event in a history entry with fresh rankings and sends them all in
        /// one update.
        /// </summary>
        static void CheatAddFakeEventsHistory()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var history = new List<ScheduledEventHistory>();
            var events = scheduledEventsSystem.GetEvents();

            for (int i = 0; i < events.Count; i++)
            {
                var eventHistory = new ScheduledEventHistory
                {
                    Event = events[i],
                    Ranking = new ScheduledEventRanking
                    {
                        PlayersInRanking = GetFakeRankingPlayerList(),
                        AlliancesInRanking = GetFakeRankingAllianceList()
                    }
                };
                history.Add(eventHistory);
            }

            EventsManager.SendEvent<ServerScheduledEventHistoryUpdatedEvent>(new ServerScheduledEventHistoryUpdatedEvent().Set(history));
        }

        static void CheatClearEvents()
        {
            // An empty list leaves MtxEventHelper with no MTX event, so it disposes its button.
            EventsManager.SendEvent<ServerScheduledEventsUpdatedEvent>(new ServerScheduledEventsUpdatedEvent().Set(new List<ScheduledEvent>(0)));
        }

        /// <summary>
        /// Sets IsBoosted on every event whose characteristic matches the MTX helper's id, then
        /// resends the whole list so listeners pick up the change.
        /// </summary>
        static void CheatMtxBoostStart()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var events = scheduledEventsSystem.GetEvents();

            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Id.EventCharacteristicWodId == scheduledEventsSystem.MtxHelper.MtxEventWodId.Id)
                {
                    events[i].Payload.Mtx.IsBoosted = true;
                }
            }
            EventsManager.SendEvent<ServerScheduledEventsUpdatedEvent>(new ServerScheduledEventsUpdatedEvent().Set(events));
        }

        /// <summary>
        /// Same as CheatMtxBoostStart, but it clears IsBoosted.
        /// </summary>
        static void CheatMtxBoostStop()
        {
            var scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            var events = scheduledEventsSystem.GetEvents();

            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Id.EventCharacteristicWodId == scheduledEventsSystem.MtxHelper.MtxEventWodId.Id)
                {
                    events[i].Payload.Mtx.IsBoosted = false;
                }
            }
            EventsManager.SendEvent<ServerScheduledEventsUpdatedEvent>(new ServerScheduledEventsUpdatedEvent().Set(events));
        }

        /// <summary>
        /// Position rises and TotalPoints falls with the index; with count 50, the first entry is
        /// position 1 with 50 points and the last is position 50 with 1 point. Player and alliance
        /// ids are random.
        /// </summary>
        static List<RankingPlayer> GetFakeRankingPlayerList(int count = FAKE_RANKING_COUNT)
        {
            var result = new List<RankingPlayer>();
            for (int i = 0; i < count; i++)
            {
                result.Add(new RankingPlayer
                {
                    Position = (i + RANKING_OFFSET),
                    TotalPoints = count - i,
                    Player = new Player()
                    {
                        Id = MockUtilities.Random(int.MaxValue),
                        Name = MockUtilities.RandomName,
                        AllianceId = MockUtilities.Random(int.MaxValue)
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Uses the same position and points layout as the player list, and every alliance carries
        /// the tag "TAG".
        /// </summary>
        static List<RankingAlliance> GetFakeRankingAllianceList(int count = FAKE_RANKING_COUNT)
        {
            var result = new List<RankingAlliance>();
            for (int i = 0; i < count; i++)
            {
                result.Add(new RankingAlliance
                {
                    Position = (i + RANKING_OFFSET),
                    TotalPoints = count - i,
                    Alliance = new Alliance
                    {
                        AllianceId = MockUtilities.Random(int.MaxValue),
                        AllianceName = MockUtilities.RandomName,
                        AllianceTag = "TAG"
                    }
                });
            }

            return result;
        }

        private static void RegisterAddEventScoreCheatCommandHandler()
        {
            // If two names simplify to the same key, the later characteristic's id replaces the
            // earlier one, while both names stay in the autocomplete list.
            _cheatEvents = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            var events = Systems.Get<ScheduledEventsSystem>().EventsMetadata.EventCharacteristics;
            var eventNames = new string[events.Length];
            for (int i = 0; i < events.Length; i++)
            {
                var eventData = events[i];
                string name = GetSimplifiedName(eventData.Name);
                eventNames[i] = name;
                _cheatEvents[name] = eventData.Id;
            }

            // The first characteristic's name is the default; with no characteristics, the default
            // is empty.
            string defaultChoice = eventNames.Length > 0 ? eventNames[0] : string.Empty;

            CommandHandlers.RegisterCommandHandler<int, string[]>(CheatAddEventScore, "AddEventScore",
                "Add pts to ScheduledEvent", new ParamInfo()
                {
                    Type = typeof(string), DefaultValue = defaultChoice, Name = "event", AutoCompleteOptions = eventNames
                });
        }

        /// <summary>
        /// The typed name is simplified and looked up first. A miss leaves id at 0, and then the
        /// name is parsed as a number, so "1234" is used directly as an id. An id of 0 means
        /// nothing was resolved and no event is sent. Because simplification strips '-', a typed
        /// "-5" is parsed as 5.
        /// </summary>
        static void CheatAddEventScore(int scoreToAdd, params object[] args)
        {
            string eventName = GetSimplifiedName(args[0].ToString());
            _cheatEvents.TryGetValue(eventName, out int id);

            if (id == 0)
            {
                int.TryParse(eventName, out id);
            }

            if (id != 0)
            {
                EventsManager.SendEvent<AddEventScoreCheatEvent>(new AddEventScoreCheatEvent()
                {
                    EventCharacteristicWodId = id,
                    ScoreToAdd = scoreToAdd
                });
            }
        }
    }
}
