/*
 * Prepares a prospecting guide for a base quest by working out, at the start of each run, how many
 * nodes are still to prospect from the quest's condition value and its current progress. It also
 * copies the probe stat ids from ProspectingSystem and the radar characteristic id from
 * MillenniumBuildingSystem, after ResetFields has cleared all of them.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestVeinsProspect : SingleGuide, IProspectingGuide
    {
        #region Properties

        public int NodeToProspectAmount { get; set; }

        public int BasicProbePossessedWodId { get; set; }

        public int PremiumProbePossessedWodId { get; set; }

        // Common for the ProspectingGuide
        public int CurrentNodeAmount { get; set; }

        public bool HasProbedNode { get; set; }

        public int RadarCharacteristicWodId { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            NodeToProspectAmount = 0;
            BasicProbePossessedWodId = 0;
            PremiumProbePossessedWodId = 0;
            CurrentNodeAmount = 0;
            HasProbedNode = false;
            RadarCharacteristicWodId = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            QuestBaseQuestHandler baseQuestHandler = questsSystem.BaseQuestHandler;

            // The target here is the quest's condition value, where the training guide uses
            // GetQuestCompletionValue instead.
            int requiredResourceAmount = baseQuestHandler.GetBaseQuestConditionValue(questWodId);
            int currentResourceAmount = baseQuestHandler.GetBaseQuestCurrentProgress(questWodId);

            // The remaining count is taken once when the run starts: a condition value of 5 with
            // progress 2 gives 3. Progress made during the run does not update it here.
            NodeToProspectAmount = requiredResourceAmount - currentResourceAmount;

            ProspectingSystem prospectingSystem = Systems.Get<ProspectingSystem>();
            BasicProbePossessedWodId = prospectingSystem.BasicProbePossessedStatId;
            PremiumProbePossessedWodId = prospectingSystem.PremiumProbePossessedStatId;
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            RadarCharacteristicWodId = buildingSystem.Helper.RadarCharacteristicId.Id;
        }

        protected override void OnGuideEnded()
        {
            // Nothing to do here, and never will
        }

        #endregion
    }
}
