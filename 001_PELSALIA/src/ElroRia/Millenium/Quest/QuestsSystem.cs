/*
 * Routes server quest events to three handlers, for base quests, daily quests and missions, and
 * answers quest queries for the rest of the game. AwakeSystem registers this component's listeners
 * and each handler's listeners, then gives every handler a back reference and the shared metadata.
 * OnDestroy removes the handlers' listeners before its own. Full and notice updates from the
 * server are wrapped in a Quests object, cached in a static field and passed to the base and daily
 * handlers, after which a QuestsUpdatedEvent is broadcast. The query methods pick a handler by
 * QuestType for counts, reset timers, badge values and localized progress text.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Missions;
using Quests = ElroRia.Millenium.Quest.Data.Quests;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest
{
    public sealed class QuestsSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Static, so every instance shares it; it holds the latest update from either server
        /// event, and OnSendQueryQuestEvent clears it.
        /// </summary>
        private static Quests _questResponseFromServer;
        public const int INVALID_WOD_ID = -1;

        /// <summary>
        /// These public notification assets are never read inside this class.
        /// </summary>
        [Header("Notifications")]
        [SerializeField]
        public WodIdAsset NotificationBaseQuestCollected;
        [SerializeField]
        public WodIdAsset NotificationDailyQuestCollected;
        [SerializeField]
        public WodIdAsset NotificationDailyMissionCollected;
        [SerializeField]
        public WodIdAsset NotificationDailyMissionFinished;
        [SerializeField]
        public WodIdAsset NotificationDailyMissionsRefreshed;

        /// <summary>
        /// Marked NotNull; AwakeSystem hands it to the localization helper and to all three
        /// handlers.
        /// </summary>
        [SerializeField, NotNull]
        private QuestsMetadata _questsMetadata;

        /// <summary>
        /// The handlers are created with the component but stay unwired until AwakeSystem sets
        /// their back reference and metadata.
        /// </summary>
        public QuestBaseQuestHandler BaseQuestHandler = new QuestBaseQuestHandler();
        public QuestDailyQuestHandler DailyQuestHandler = new QuestDailyQuestHandler();
        public QuestMissionsHandler QuestMissionsHandler = new QuestMissionsHandler();

        /// <summary>
        /// Both GetLocalizedAmountText overloads and ShouldShowRewardInQuest read members of it, so
        /// they throw a NullReferenceException if it is still null.
        /// </summary>
        public QuestSystemHelper QuestSystemHelper { get; set; }

        public void AwakeSystem()
        {
            AddListeners();
            QuestLocalizationHelper.SetGameConfig(_questsMetadata);

            // Each handler gets this system as its back reference before it receives the metadata.
            BaseQuestHandler.QuestSystem = this;
            DailyQuestHandler.QuestSystem = this;
            QuestMissionsHandler.QuestSystem = this;

            BaseQuestHandler.SetGameConfig(_questsMetadata);
            DailyQuestHandler.SetGameConfig(_questsMetadata);
            QuestMissionsHandler.SetGameConfig(_questsMetadata);
        }

        /// <summary>
        /// Left empty; nothing runs after the awake step here.
        /// </summary>
        public void PostAwakeSystem()
        {
        }

        private void OnDestroy()
        {
            // Unity calls OnDestroy when the component or its object is destroyed.
            RemoveListener();
        }

        private void AddListeners()
        {
            this.Listeners()
	            .Add<ServerQuestsUpdatedEvent>(OnServerQuestsUpdatedEvent)
	            .Add<ConnectionLostEvent>(OnConnectionLostEvent)
	            .Add<SendQueryQuestEvent>(OnSendQueryQuestEvent)
	            .Add<ServerQuestFinishedEvent>(OnServerQuestFinishedEvent)
                .Add<ServerQuestsUpdatedNoticeEvent>(OnServerQuestsUpdatedNoticeEvent)
                ;

            BaseQuestHandler.AddListeners();
            DailyQuestHandler.AddListeners();
            QuestMissionsHandler.AddListeners();
        }

        private void RemoveListener()
        {
            // The handlers unhook first, then RemoveAll clears every listener added through
            // this.Listeners().
            BaseQuestHandler.RemoveListeners();
            DailyQuestHandler.RemoveListeners();
            QuestMissionsHandler.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        public void OnSendQueryQuestEvent(SendQueryQuestEvent eventData)
        {
            // QueryQuestEvent(false) is sent only when a response is cached, and the cache is
            // cleared first. A second query in a row therefore sends nothing until a server update
            // fills the cache again.
            if (_questResponseFromServer != null)
            {
                _questResponseFromServer = null;
                EventsManager.SendEvent(new QueryQuestEvent().Set(false));
            }
        }

        private void OnServerQuestsUpdatedEvent(ServerQuestsUpdatedEvent eventData)
        {
            // The singular DailyQuest maps to DailyQuests, and the remaining seconds go into
            // DailyQuestReset.
            var quests = new Quests
            {
                BaseQuests = eventData.BaseQuests,
                DailyQuests = eventData.DailyQuest,
                DailyQuestReset = eventData.DailyQuestSecondsRemaining,
                LootAvailable = eventData.LootboxAvailable
            };
            _questResponseFromServer = quests;
            // IgnoreUnchanged is passed through to both handlers; the missions handler gets
            // nothing from this update.
            BaseQuestHandler.UpdateQuests(quests, eventData.IgnoreUnchanged);
            DailyQuestHandler.UpdateQuests(quests, eventData.IgnoreUnchanged);

            // The broadcast follows both handler updates, so listeners such as category lists read
            // the new data.
            EventsManager.SendEvent(new QuestsUpdatedEvent());
        }

        private void OnServerQuestsUpdatedNoticeEvent(ServerQuestsUpdatedNoticeEvent eventData)
        {
            // A notice carries only base and daily quests, so the cached object it replaces leaves
            // DailyQuestReset and LootAvailable at their defaults.
            var quests = new Quests
            {
                BaseQuests = eventData.BaseQuests,
                DailyQuests = eventData.DailyQuest
            };
            _questResponseFromServer = quests;
            BaseQuestHandler.UpdateQuestsNotice(quests);
            DailyQuestHandler.UpdateQuestsNotice(quests);

            EventsManager.SendEvent(new QuestsUpdatedEvent());
        }

        private void OnServerQuestFinishedEvent(ServerQuestFinishedEvent eventData)
        {
            // The daily handler is tried first, and the id goes to the base handler only when that
            // call returns false. For example, an id that the daily handler rejects ends up in
            // BaseQuestHandler.FinishQuest.
            if (!DailyQuestHandler.FinishQuest_System(eventData.BaseQuestId))
            {
                BaseQuestHandler.FinishQuest(eventData.BaseQuestId);
            }
        }

        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            // On connection loss the missions handler and the cached response are left as they
            // are.
            BaseQuestHandler.ResetQuests();
            DailyQuestHandler.ResetQuests();
        }

        public void SetQuestSystemHelper(QuestSystemHelper systemHelper)
        {
            QuestSystemHelper = systemHelper;
        }

        public int GetCompletedQuestsAmount(QuestType questType)
        {
                // Each QuestType maps to one handler count, and any type not listed here returns
                // 0.
                switch (questType)
                {
                    case QuestType.DailyQuest:
                        return DailyQuestHandler.GetCompletedQuestsCount();
                    case QuestType.BaseQuest:
                        return BaseQuestHandler.GetCompletedQuestsCount();
                    case QuestType.DailyMissions:
                        return QuestMissionsHandler.GetCompletedQuestsCount(MissionType.Daily);
                    case QuestType.AllianceMissions:
                        return QuestMissionsHandler.GetCompletedQuestsCount(MissionType.Alliance);
                    default:
                        return 0;
                }
        }

        public string GetLocalizedAmountText(int currentAmount, int endAmount)
        {
            // Both numbers go through LocalizationSystem.Number and are inserted into the text
            // under the helper's proportional key.
            return Systems.Get<LocalizationSystem>().Text(
                QuestSystemHelper.LocalizationProportionalKey,
                Systems.Get<LocalizationSystem>().Number(currentAmount),
                Systems.Get<LocalizationSystem>().Number(endAmount));
        }

        public string GetLocalizedAmountText(int questId, int currentAmount, int endAmount)
        {
            // A quest id of 0 or below skips the requirement lookup and goes straight to the
            // proportional text.
            if (questId > 0)
            {
                var baseQuestCharacteristicsWod = BaseQuestHandler.GetBaseQuestCharacteristicWod_System(questId);
                if (baseQuestCharacteristicsWod != null)
                {
                    // Reads the requirement type tag of the quest's completing condition.
                    var requirTypeTag = Systems.Get<RequirementsSystem>().GetRequirementType(baseQuestCharacteristicsWod.CompletingCondition.TypeWodId);

                    switch (requirTypeTag)
                    {
                        // For these four building and research tags the result is an empty string,
                        // so no count is shown. Any other tag, a missing characteristic or a
                        // non-positive id falls through to the proportional text.
                        case "haveBuildingLevel":
                        case "haveResearchLevel":
                        case "haveResearch":
                        case "startResearchLevel":
                            return string.Empty;
                    }
                }
            }

            return Systems.Get<LocalizationSystem>().Text(
                QuestSystemHelper.LocalizationProportionalKey,
                Systems.Get<LocalizationSystem>().Number(currentAmount),
                Systems.Get<LocalizationSystem>().Number(endAmount));
        }

        public float GetTimeUntilResetByQuestType(QuestType questType)
        {
            switch (questType)
            {
                // Base quests have no reset timer, and both mission types share the single refresh
                // timer.
                case QuestType.BaseQuest:
                    return 0;
                case QuestType.DailyQuest:
                    return DailyQuestHandler.TimeUntilResetDailyQuest;
                case QuestType.DailyMissions:
                    return QuestMissionsHandler.TimeUntilRefreshMissions;
                case QuestType.AllianceMissions:
                    return QuestMissionsHandler.TimeUntilRefreshMissions;
                default:
                    return 0;
            }
        }

        public int GetQuestCompletedBadgeValue()
        {
            // Sums completed base quests, collectable daily quests and the missions handler's
            // parameterless completed count. For example, 2 + 1 + 3 gives a badge of 6.
            var badgeValue =
                GetCompletedQuestsAmount(QuestType.BaseQuest) + DailyQuestHandler.GetCollectableCount() +
                QuestMissionsHandler.GetCompletedQuestsCount();

            return badgeValue;
        }

        public int GetQuestCompletedBadgeValue(QuestType questType)
        {
            switch (questType)
            {
                case QuestType.BaseQuest:
                    return GetCompletedQuestsAmount(QuestType.BaseQuest);

                // Here daily quests count the collectable ones, unlike GetCompletedQuestsAmount,
                // which uses the daily handler's completed count.
                case QuestType.DailyQuest:
                    return DailyQuestHandler.GetCollectableCount();

                case QuestType.DailyMissions:
                    return QuestMissionsHandler.GetCompletedQuestsCount(MissionType.Daily);

                case QuestType.AllianceMissions:
                    return QuestMissionsHandler.GetCompletedQuestsCount(MissionType.Alliance);

                default:
                    return 0;
            }
        }

        public int GetQuestActiveBadgeValue()
        {
            // Adds active daily quests to the missions that are ready for MissionType.All.
            var badgeValue = DailyQuestHandler.GetActiveQuestCount() + QuestMissionsHandler.GetReadyMissionsCount(MissionType.All);
            return badgeValue;
        }

	    public bool ShouldShowRewardInQuest(IQuantityItemWod reward)
	    {
		    // Only the reward whose id equals the helper's might reward id is hidden; every other
		    // reward is shown.
		    return !(reward.Id == QuestSystemHelper.RewardMightId.Id);
	    }
    }
}
