/*
 * Sets up a training guide for a quest that asks for units or traps to be trained. At start it
 * maps the quest's go-to type id to a GoToType and chooses the fence or the training grounds
 * building from it. It takes the go-to target as the combat unit and works out how many are still
 * to train as the completion value minus current progress. It also flags quests that complete on
 * training being started, matching either of two editor-set condition types. ResetFields clears
 * every property first, and this class leaves the selection and can-train values at their reset
 * values.
 */
using ElroRia.Millenium.UI.GoTo;
using UnityEngine;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    
    public class QuestCategoryTrainingDirectGuide : SingleGuide
    {
        #region Editor Fields

        [SerializeField]
        private WodIdAsset _trainingUnitStartedRequirementTypeWodId;

        [SerializeField]
        private WodIdAsset _trainingTrapStartedRequirementTypeWodId;

        #endregion

        #region Properties

        public int CombatUnitWodId { get; set; }

        public long RequiredCombatUnitAmount { get; set; }

        public long CurrentUnitAmountSelected { get; set; }

        public long PreviousUnitAmountSelected { get; set; }

        public bool CouldTrainPreviously { get; set; }

        public bool CanTrainNow { get; set; }

        public GoToType GoToType { get; set; }

        public int BuildingCharacteristicWodId { get; set; }
        public int SlotWodId { get; set; }

        /// <summary>
        /// Cleared in ResetFields; only set to true when the quest characteristics are found.
        /// </summary>
        public bool IsStartTrainingQuest { get; set; }

        /// <summary>
        /// Level in which we have to train the unit, we don't use this value anywhere we just set it because
        /// the huds on the building actually check for this value when we enter the screen.
        /// </summary>
        public int BuildingLevelWodId { get; set; }

        public int CurrentSelectedItemWodId { get; set; }

        public int PreviousSelectedItemWodId { get; set; }

        public long MaxItemValueAllowed { get; set; }

        #endregion

        #region Guide Overrides

        /// <summary>
        /// GoToType goes back to None here, so each run starts from None before BeginGuide assigns
        /// the mapped type.
        /// </summary>
        protected override void ResetFields()
        {
            CombatUnitWodId = 0;
            CurrentUnitAmountSelected = 0;
            RequiredCombatUnitAmount = 0;
            CurrentUnitAmountSelected = 0;
            PreviousUnitAmountSelected = 0;
            GoToType = GoToType.None;
            BuildingCharacteristicWodId = 0;
            SlotWodId = 0;
            CouldTrainPreviously = false;
            CanTrainNow = false;
            BuildingLevelWodId = 0;
            CurrentSelectedItemWodId = 0;
            PreviousSelectedItemWodId = 0;
            MaxItemValueAllowed = 0;
            IsStartTrainingQuest = false;
        }

        protected override void BeginGuide(int questWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            int questGotToTypeId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTypeId(questWodId);

            // The type id comes from the quest, and GoToSystem turns it into the enum that picks
            // the building below.
            GoToType = Systems.Get<GoToSystem>().GetTypeFromId(questGotToTypeId);

            MillenniumBuildingSystem millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
            // Only GoToTrap selects the fence. Every other type, None included, selects the
            // training grounds.
            BuildingCharacteristicWodId = GoToType == GoToType.GoToTrap ? 
                millenniumBuildingSystem.Helper.FenceCharacteristicId.Id : 
                millenniumBuildingSystem.Helper.TrainingGroundsCharacteristicId.Id;

            int questCombatUnitTargetWodId = questsSystem.BaseQuestHandler.GetBaseQuestGoToTargetId(questWodId);

            // The go-to target is read as a combat unit id here, not as a building.
            CombatUnitWodId = questCombatUnitTargetWodId;

            int totalAmountToTrain = questsSystem.BaseQuestHandler.GetQuestCompletionValue(questWodId);
            int trainedUnitAmount = questsSystem.BaseQuestHandler.GetBaseQuestCurrentProgress(questWodId);

            // The remaining amount is fixed at start: a completion value of 10 with 4 already
            // trained gives 6.
            RequiredCombatUnitAmount = totalAmountToTrain - trainedUnitAmount;
            
            BaseQuestCharacteristicsWod questBaseQuestCharacteristics = questsSystem.BaseQuestHandler.GetBaseQuestCharacteristicWod_System(questWodId);

            if (questBaseQuestCharacteristics != null)
            {
                // Either the unit-started or the trap-started condition type counts, so one flag
                // serves both units and traps.
                IsStartTrainingQuest = questBaseQuestCharacteristics.CompletingCondition.TypeWodId == _trainingUnitStartedRequirementTypeWodId.Id ||
                                       questBaseQuestCharacteristics.CompletingCondition.TypeWodId == _trainingTrapStartedRequirementTypeWodId.Id;
            }
        }

        protected override void OnGuideEnded()
        {
            // Nothing to do here, and never will
        }

        #endregion
    }
    
}
