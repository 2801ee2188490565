/*
 * Works out, when a guide run starts, which kind of mission the quest is about and whether it asks
 * for one to be started. It does this by comparing the quest's completing-condition target against
 * three historical stat ids set in the editor. It also keeps the quest id, item-selection values
 * cleared on each reset, and a refresh countdown read live from QuestsSystem.
 * QuestBaseQuestStartDailyMissionGuide derives from it and picks its screens and titles from
 * MissionType.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestStartDailyMissionDirectGuide : SingleGuide
    {
        #region Editor Fields

        [SerializeField]
        private WodIdAsset _dailyMissionStartedHistoricalStat;

        [SerializeField]
        private WodIdAsset _dailyMissionCompletedHistoricalStat;

        [SerializeField]
        private WodIdAsset _allianceMissionStartedHistoricalStat;
        #endregion

        #region Properties

        public MissionType MissionType { get; private set; }

        public bool IsMissionStartedQuest { get; private set; }

        public int QuestWodId { get; private set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        public string TimeLeftForMissionRefresh
        {
            // Computed on every read from the missions handler's remaining time, so it stays
            // current without being stored or reset.
            get { return Systems.Get<QuestsSystem>().QuestMissionsHandler.TimeUntilRefreshMissions.ToTimeString(); }
        }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            CurrentSelectedItemWodId = 0;
            PreviousSelectedItemWodId = 0;
            MaxItemValueAllowed = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            QuestWodId = questWodId;

            QuestBaseQuestHandler baseQuestHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;
            BaseQuestCharacteristicsWod baseQuestCharacteristicsWod = baseQuestHandler.GetBaseQuestCharacteristicWod_System(questWodId);

            if (baseQuestCharacteristicsWod != null)
            {
                // True for either started stat, daily or alliance. A quest whose target is the
                // daily completed stat is not a start quest.
                IsMissionStartedQuest = baseQuestCharacteristicsWod.CompletingCondition.TargetWodId == _dailyMissionStartedHistoricalStat.Id || 
                                        baseQuestCharacteristicsWod.CompletingCondition.TargetWodId == _allianceMissionStartedHistoricalStat.Id;

                bool isDailyStat = baseQuestCharacteristicsWod.CompletingCondition.TargetWodId == _dailyMissionStartedHistoricalStat.Id ||
                                   baseQuestCharacteristicsWod.CompletingCondition.TargetWodId == _dailyMissionCompletedHistoricalStat.Id;

                // Only the two daily stats give DAILY_MISSION, and any other target falls to
                // ALLIANCE_MISSION. For example, a target equal to
                // _dailyMissionCompletedHistoricalStat gives DAILY_MISSION with
                // IsMissionStartedQuest false.
                MissionType = isDailyStat ? MissionType.DAILY_MISSION : MissionType.ALLIANCE_MISSION;
            }
        }

        protected override void OnGuideEnded()
        {
            // Nothing to do here, and never will
        }

        #endregion
    }
}
