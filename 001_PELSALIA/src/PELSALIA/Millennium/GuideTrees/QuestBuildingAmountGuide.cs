/*
 * Sets up a building guide for a quest that asks for a number of buildings. At start it takes the
 * quest's go-to target as the building characteristic and the quest completion value as the amount
 * required. Everything else, including CompletedBuildingAmount and the slot and level ids, stays
 * at the zeros written by ResetFields. SingleGuide runs ResetFields before BeginGuide, whatever
 * order the methods appear in here.
 */
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBuildingAmountGuide : SingleGuide, IBuildingGuide
    {
        #region Properties

        public int BuildingCharacteristicWodId { get; set; }
        public int SlotWodId { get; set; }
        public int BuildingLevelWodId { get; set; }

        public int RequiredBuildingAmount { get; set; }

        public int CompletedBuildingAmount { get; set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        #endregion

        #region Guide Overrides

        protected override void BeginGuide(int questWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();

            int questBuildingTargetWodId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTargetId(questWodId);
            BuildingCharacteristicWodId = questBuildingTargetWodId;

            // This is the full completion value with no progress subtracted, unlike the remaining
            // counts in the prospect and training guides.
            RequiredBuildingAmount = questsSystem.BaseQuestHandler.GetQuestCompletionValue(questWodId);
        }

        protected override void ResetFields()
        {
            BuildingCharacteristicWodId = 0;
            SlotWodId = 0;
            BuildingLevelWodId = 0;

            RequiredBuildingAmount = 0;
            CompletedBuildingAmount = 0;
            CurrentSelectedItemWodId = 0;
            PreviousSelectedItemWodId = 0;
            MaxItemValueAllowed = 0;
        }

        protected override void OnGuideEnded()
        {
            //Nothing to do here, and never will
        }

        #endregion
    }
}
