/*
 * Keeps per-run guide state for a base quest: selected and candidate world-map object ids, three
 * per-tier unit amount arrays, two march-readiness flags and two tier amounts with their strings.
 * SingleGuide calls ResetFields and then BeginGuide each time a run starts, so every run begins
 * from cleared values before the mining rig level and radar characteristic id are read in. This
 * class writes its properties only in those two methods, and OnGuideEnded does nothing.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestMercBaseSuccessfulAttacksGuide : SingleGuide
    {
        #region Properties

        public int PlayerBaseLevel { get; set; }

        public long SelectedWorldMapObjectId { get; set; }

        public long CandidateWorldMapObjectId { get; set; }
        public long[] UnitAmountSelectedPerTier { get; set; }
        public long[] UnitAmountTempPerTier { get; set; }

        public long[] ExpectedUnitAmountPerTier { get; set; }

        public bool WasReadyToDeployMarch { get; set; }

        public bool IsReadyToDeployMarch { get; set; }

        public long UnitAmountTier1 { get; set; }

        public long UnitAmountTier2 { get; set; }

        public string UnitAmountTier1String { get; set; }

        public string UnitAmountTier2String { get; set; }

        public int RadarCharacteristicWodId { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            SelectedWorldMapObjectId = 0;
            CandidateWorldMapObjectId = 0;
            PlayerBaseLevel = 0;
            // The arrays are rebuilt on every reset with one slot per tier reported by
            // UnitsSystem, so they start zero-filled and match the current tier count. Code
            // indexing them by tier must stay below that length.
            int tiers = Systems.Get<UnitsSystem>().GetAmountOfTiers();
            UnitAmountSelectedPerTier = new long[tiers];
            UnitAmountTempPerTier = new long[tiers];
            ExpectedUnitAmountPerTier = new long[tiers];
            // Both readiness flags start true rather than false, so the previous and current
            // values agree when a run begins.
            WasReadyToDeployMarch = true;
            IsReadyToDeployMarch = true;
            UnitAmountTier1 = 0;
            UnitAmountTier2 = 0;
            UnitAmountTier1String = null;
            UnitAmountTier2String = null;
            RadarCharacteristicWodId = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            //We store currentBaseLevel for retro compatibility purposes, so that we know the level of the building when we start the quest
            PlayerBaseLevel = buildingSystem.GetMiningRigLevel();
            RadarCharacteristicWodId = buildingSystem.Helper.RadarCharacteristicId.Id;
        }

        protected override void OnGuideEnded()
        {
            // Nothing to do here, and never will
        }

        #endregion
    }
}
