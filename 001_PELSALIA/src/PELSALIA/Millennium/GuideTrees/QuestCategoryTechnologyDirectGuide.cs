/*
 * Sets up a research guide whose building is the laboratory. At start it records the laboratory
 * characteristic id and the research id named by the quest's go-to target. It also records whether
 * the quest completes on a research being started, by comparing the quest's completing-condition
 * type with a type id set in the editor. ResetFields clears all of these first, and the slot,
 * level and item-selection values are left at zero.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestCategoryTechnologyDirectGuide : SingleGuide
    {
        #region Editor Fields

        [SerializeField]
        private WodIdAsset _researchStartedRequirementTypeWodId;

        #endregion

        #region Properties

        public int ResearchCharacteristicWodId { get; set; }
        public int BuildingCharacteristicWodId { get; set; }
        public int SlotWodId { get; set; }
        public int BuildingLevelWodId { get; set; }
        public bool IsStartResearchQuest { get; set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            ResearchCharacteristicWodId = 0;
            BuildingCharacteristicWodId = 0;
            SlotWodId = 0;
            BuildingLevelWodId = 0;
            IsStartResearchQuest = false;
            CurrentSelectedItemWodId = 0;
            PreviousSelectedItemWodId = 0;
            MaxItemValueAllowed = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            MillenniumBuildingSystem millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
            // The building comes from the building helper, not from the quest, so every quest this
            // guide runs points at the laboratory.
            BuildingCharacteristicWodId = millenniumBuildingSystem.Helper.LaboratoryCharacteristicId.Id;

            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            // Here the go-to target names the research rather than a building.
            int questResearchTargetWodId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTargetId(questWodId);

            ResearchCharacteristicWodId = questResearchTargetWodId;
            
            QuestBaseQuestHandler baseQuestHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;
            BaseQuestCharacteristicsWod questBaseQuestCharacteristics = baseQuestHandler.GetBaseQuestCharacteristicWod_System(questWodId);

            // IsStartResearchQuest is cleared in ResetFields, so with no characteristics it
            // stays false.
            if (questBaseQuestCharacteristics != null)
            {
                // This matches on TypeWodId, the kind of condition, not on its target. A condition
                // of any other type leaves the flag false.
                IsStartResearchQuest = questBaseQuestCharacteristics.CompletingCondition.TypeWodId == _researchStartedRequirementTypeWodId.Id;
            }
        }

        protected override void OnGuideEnded()
        {
            // Nothing to do here, and never will
        }

        #endregion
    }
}
