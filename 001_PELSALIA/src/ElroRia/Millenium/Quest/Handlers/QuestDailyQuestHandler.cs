/*
 * Keeps the client-side state of the daily quests: up to three active quest ids, the ids whose
 * reward is finished, the latest server data per id and the lootbox flags. Full server responses
 * come through UpdateQuests and partial ones through UpdateQuestsNotice, and both merge each quest
 * through UpdateActiveQuest and UpdateFinishedQuests. Reward, name and description lookups join a
 * quest id to the game config set by SetGameConfig. Reading TimeUntilResetDailyQuest after the
 * reset time has passed clears this state and asks the server for fresh quests.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Quests;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Notifications;
using ElroRia.Millenium.Quest.Data;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Handlers
{
    public class QuestDailyQuestHandler : QuestHandler
    {
        /// <summary>
        /// Cap on accepted active quests, and the count both AreAllDailyQuestsCompleted and
        /// AreAllDailyQuestsFinished must match exactly.
        /// </summary>
        public const int DAILY_QUEST_COUNT = 3;

        public bool IsLootAvailable { get; private set; }
        public bool IsLootCollected { get; private set; }

        /// <summary>
        /// Null until the first update, so TimeUntilResetDailyQuest reports 0 until then.
        /// </summary>
        private Quests _quests;
        private readonly List<int> _activeDailyQuestIds = new List<int>();
        private readonly List<int> _finishedDailyQuestIds = new List<int>();
        private readonly Dictionary<int, DailyQuest> _dailyQuestsById = new Dictionary<int, DailyQuest>();
        /// <summary>
        /// Static, so shared by all instances: set by each full update and nulled when the reset
        /// fires, so the reset query goes out once per server response.
        /// </summary>
        private static Quests _questResponseFromServer = null;

        public QuestDailyQuestHandler()
        {
            IsLootAvailable = false;
        }

        /// <summary>
        /// Asks the server for the quests (at each game state change).
        /// </summary>
        public static void SendQueryQuestEvent()
        {
            EventsManager.SendEvent(new QueryQuestEvent().Set(false));
        }

        /// <summary>
        /// Clears only the two id lists; stored quest data and loot flags stay, unlike
        /// ResetDailyQuests.
        /// </summary>
        public void ResetQuests()
        {
            _activeDailyQuestIds.Clear();
            _finishedDailyQuestIds.Clear();
        }

        public float TimeUntilResetDailyQuest
        {
            get
            {
                if (_quests != null)
                {
                    // A negative remaining time means the reset moment passed; after this block
                    // later reads just return the stored time until the next UpdateQuests.
                    if (0 > _quests.TimeUntilResetDailyQuest && _questResponseFromServer != null)
                    {
                        _quests.DailyQuestReset = 0;
                        _quests.TimeAtLastUpdate = Time.realtimeSinceStartup;
                        
                        ResetDailyQuests();
                        _questResponseFromServer = null;
                        EventsManager.SendEvent<SendQueryQuestEvent>();
                    }
                    return _quests.TimeUntilResetDailyQuest;
                }
               
                return 0f;
            }
        }

        public override void UpdateQuests(Quests quests, bool ignoreUnchanged = true)
        {
            // With ignoreUnchanged false, quests missing from this response are dropped; otherwise
            // ids merge into what is already held.
            if (!ignoreUnchanged)
            {
                ResetDailyQuests();
            }

            _quests = quests;
            _questResponseFromServer = quests;
            _quests.TimeAtLastUpdate = Time.realtimeSinceStartup;

            for (int i = 0; i < quests.DailyQuests.Count; i++)
            {
                UpdateActiveQuest(quests.DailyQuests[i]);
                UpdateFinishedQuests(quests.DailyQuests[i]);
            }

            IsLootAvailable = quests.LootAvailable;
            // All three completed while the server offers no loot means the loot was already
            // taken, so IsLootCollected becomes true.
            IsLootCollected = AreAllDailyQuestsCompleted && !IsLootAvailable;
        }

        public override void UpdateQuestsNotice(Quests quests)
        {
            // A notice never replaces held quests or restamps the time; it is adopted only before
            // the first full update.
            if (_quests == null)
            {
                _quests = quests;
            }

            for (int i = 0; i < quests.DailyQuests.Count; i++)
            {
                UpdateActiveQuest(quests.DailyQuests[i]);
                UpdateFinishedQuests(quests.DailyQuests[i]);
            }

            // Loot becomes available once all three quests are completed, unless the last full
            // update or the collected event already recorded it as collected.
            IsLootAvailable = AreAllDailyQuestsCompleted && !IsLootCollected;
            _quests.LootAvailable = IsLootAvailable;
        }

        public override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<ServerDailyQuestLootboxCollectedEvent>(OnServerDailyQuestLootboxCollectedEvent);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<ServerDailyQuestLootboxCollectedEvent>(OnServerDailyQuestLootboxCollectedEvent);
        }

        /// <summary>
        /// Marking the loot collected stops the next notice from making it available again; the
        /// consumables are forwarded to client listeners.
        /// </summary>
        private void OnServerDailyQuestLootboxCollectedEvent(ServerDailyQuestLootboxCollectedEvent eventData)
        {
            IsLootAvailable = false;
            IsLootCollected = true;

            EventsManager.SendEvent(new DailyQuestLootboxCollectedEvent().Set(eventData.ConsumableList));
        }

        private void UpdateActiveQuest(DailyQuest dailyQuest)
        {
            // Known ids always get fresh data; a new id is taken only while fewer than three are
            // held. With [5, 9, 12] held, quest 7 is ignored and quest 9 replaces its stored data.
            if (_activeDailyQuestIds.Contains(dailyQuest.WodId) || _activeDailyQuestIds.Count < DAILY_QUEST_COUNT)
            {
                if (!_activeDailyQuestIds.Contains(dailyQuest.WodId))
                {
                    _activeDailyQuestIds.Add(dailyQuest.WodId);
                }
                _activeDailyQuestIds.Sort();

                _dailyQuestsById[dailyQuest.WodId] = dailyQuest;
            }
        }

        private void UpdateFinishedQuests(DailyQuest dailyQuest)
        {
            // Finished ids are only added, never removed, even ids that UpdateActiveQuest refused.
            if (dailyQuest.Finished && !_finishedDailyQuestIds.Contains(dailyQuest.WodId))
            {
                _finishedDailyQuestIds.Add(dailyQuest.WodId);
            }
        }

        /// <summary>
        /// Marks an active quest's reward finished locally, raises QuestsUpdatedEvent and shows a
        /// notification with its hard currency amount; repeat calls do nothing more. The return
        /// only tells whether the id has stored data, not whether it was marked now.
        /// </summary>
        public bool FinishQuest_System(int questId)
        {
            if (!_finishedDailyQuestIds.Contains(questId) && _activeDailyQuestIds.Contains(questId))
            {
                _finishedDailyQuestIds.Add(questId);

                EventsManager.SendEvent<QuestsUpdatedEvent>();

                string amount = Systems.Get<LocalizationSystem>().Number(GetHardcurrencyAmount(questId));
                string hardcurrency = Systems.Get<LocalizationSystem>().Text("hardcurrency_name");
                EventsManager.SendEvent(new NotificationEvent(Systems.Get<QuestsSystem>().NotificationDailyQuestCollected.Id, amount, hardcurrency));
            }
            
            return _dailyQuestsById.ContainsKey(questId);
        }
        
        private void ResetDailyQuests()
        {
            _activeDailyQuestIds.Clear();
            _finishedDailyQuestIds.Clear();
            _dailyQuestsById.Clear();
            IsLootAvailable = false;
        }

        /// <summary>
        /// Two-step config lookup: the level entry with this id names its target characteristic
        /// entry; null if either is absent.
        /// </summary>
        private DailyQuestCharacteristicWod GetDailyQuestWod_System(int dailyQuestId)
        {
            DailyQuestLevelWod dailyQuestLevel = Array.Find(GameConfig.DailyQuestLevels, delegate(DailyQuestLevelWod quest) { return quest.Id == dailyQuestId; });
            if (dailyQuestLevel != null)
            {
                return Array.Find(GameConfig.DailyQuests, delegate(DailyQuestCharacteristicWod quest) { return quest.Id == dailyQuestLevel.TargetCharacteristicWodId; });
            }

            return null;
        }

        public string GetQuestName(int questId)
        {
            if (_dailyQuestsById.TryGetValue(questId, out var quest))
            {
                return QuestLocalizationHelper.GetLocalizedName(GetDailyQuestWod_System(questId), (int)quest.Amount);
            }

            return string.Empty;
        }
        
        public string GetLocalizedQuestDescription(int questId)
        {
            if (_dailyQuestsById.TryGetValue(questId, out var quest))
            {
                return QuestLocalizationHelper.GetLocalizedDescription(GetDailyQuestWod_System(questId), (int)quest.Amount);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the handler's own list, not a copy, so callers changing it change the handler's
        /// state.
        /// </summary>
        public List<int> GetActiveDailyQuestIds()
        {
            return _activeDailyQuestIds;
        }

        public DailyQuest GetActiveDailyQuest(int questId)
        {
            if (_dailyQuestsById.TryGetValue(questId, out var quest))
            {
                return quest;
            }

            return null;
        }

        public override int GetCompletedQuestsCount()
        {
            int completedQuestCount = 0;
            for (int i = 0; i < _activeDailyQuestIds.Count; i++)
            {
                if (IsQuestCompleted(_activeDailyQuestIds[i]))
                {
                    completedQuestCount++;
                }
            }
            return completedQuestCount;
        }

        /// <summary>
        /// Counts rewards waiting to be taken: completed but unfinished quests, plus one for
        /// available loot. Two completed, one finished, loot available gives 2.
        /// </summary>
        public int GetCollectableCount()
        {
            int result = 0;
            for (int i = 0; i < _activeDailyQuestIds.Count; i++)
            {
                if (IsQuestCompleted(_activeDailyQuestIds[i]) && !IsQuestFinished(_activeDailyQuestIds[i]))
                {
                    result++;
                }
            }

            if (IsLootAvailable)
            {
                result ++;
            }

            return result;
        }

        public bool AreAllDailyQuestsCompleted
        {
            get { return GetCompletedQuestsCount() == DAILY_QUEST_COUNT; }
        }

        public bool AreAllDailyQuestsFinished
        {
            get { return _finishedDailyQuestIds.Count == DAILY_QUEST_COUNT; }
        }

        public bool IsQuestCompleted(int dailyQuestWodId)
        {
            DailyQuest quest = GetActiveDailyQuest(dailyQuestWodId);
            if (quest != null)
            {
                // Complete once progress reaches the amount: amount 10 with progress 10 or 12
                // counts, 9 does not. Ids without stored data never count.
                return quest.Amount - quest.Progress <= 0d;
            }

            return false;
        }

        public bool IsQuestFinished(int dailyQuestWodId)
        {
            return _finishedDailyQuestIds.Contains(dailyQuestWodId);
        }

        public int GetHardcurrencyAmount(int dailyQuestWodId)
        {
            DailyQuestCharacteristicWod quest = GetDailyQuestWod_System(dailyQuestWodId);
            if (quest != null)
            {
                // Uses the first reward's quantity; 0 when no config entry matches.
                return (int)quest.Rewards[0].Quantity;
            }
            
            return 0;
        }

        public int GetActiveQuestCount()
        {
            int result = 0;
            for (int i = 0; i < _activeDailyQuestIds.Count; i++)
            {
                if (!IsQuestCompleted(_activeDailyQuestIds[i]) && !IsQuestFinished(_activeDailyQuestIds[i]))
                {
                    result ++;
                }
            }

            return result;
        }
    }
}
