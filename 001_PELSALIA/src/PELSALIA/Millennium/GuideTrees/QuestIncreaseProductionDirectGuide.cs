/*
 * Sets up a building guide for a production quest. At start it records only the building
 * characteristic id, taken from the quest's go-to target. The required and completed building
 * amounts, the city-section slot count and the selection values are zeroed by ResetFields and not
 * filled here. QuestIncreaseProductionGuide reuses this class unchanged.
 */
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestIncreaseProductionDirectGuide : SingleGuide, IBuildingGuide
    {
        #region Properties

        public int BuildingCharacteristicWodId { get; set; }
        public int SlotWodId { get; set; }
        public int BuildingLevelWodId { get; set; }
        public int RequiredBuildingAmount { get; set; }
        public int CompletedBuildingAmount { get; set; }

        public int SlotsOnCitySectionAmount { get; set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            BuildingCharacteristicWodId = 0;
            SlotWodId = 0;
            BuildingLevelWodId = 0;
            RequiredBuildingAmount = 0;
            CompletedBuildingAmount = 0;
            SlotsOnCitySectionAmount = 0;
            CurrentSelectedItemWodId = 0;
            PreviousSelectedItemWodId = 0;
            MaxItemValueAllowed = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            int questBuildingTargetWodId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTargetId(questWodId);

            // Read once per run, so a different target is only picked up when the guide is started
            // again.
            BuildingCharacteristicWodId = questBuildingTargetWodId;
        }

        protected override void OnGuideEnded()
        {
            //Nothing to do here, and never will
        }

        #endregion
    }
}
