/*
 * Sets up a building guide for a quest in the building category. The only value filled at start is
 * the building characteristic id, taken from the quest's go-to target. Slot, level and
 * item-selection values keep the zeros set by ResetFields before BeginGuide runs, and
 * QuestCategoryBuildingGuide reuses this class unchanged.
 */
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestCategoryBuildingDirectGuide : SingleGuide, IBuildingGuide
    {
        #region Properties

        public int BuildingCharacteristicWodId { get; set; }
        public int SlotWodId { get; set; }
        public int BuildingLevelWodId { get; set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        #endregion

        #region Guide Overrides

        protected override void BeginGuide(int questWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            // Read once per run, so a change to the quest's target after the start is not picked
            // up until the guide is started again.
            int questBuildingTargetWodId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTargetId(questWodId);

            BuildingCharacteristicWodId = questBuildingTargetWodId;
        }

        protected override void ResetFields()
        {
            BuildingCharacteristicWodId = 0;
            SlotWodId = 0;
            BuildingLevelWodId = 0;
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
