/*
 * Holds the state of a guide that is both a prospecting guide and a world-map guide. This covers
 * probe stat ids and node progress, plus the selected, candidate and highlighted world-map objects
 * and the unit amounts chosen for them. On each run SingleGuide first clears every property
 * through ResetFields. BeginGuide then copies the basic and premium probe possessed stat ids from
 * ProspectingSystem and the radar characteristic id from MillenniumBuildingSystem. This class
 * leaves the rest at their reset values.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Buildings;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestUnobtainiumGathered : SingleGuide, IProspectingGuide, IWorldMapGuide
    {
        #region Properties

        public int BasicProbePossessedWodId { get; set; }

        public int PremiumProbePossessedWodId { get; set; }

        // Common for the ProspectingGuide
        public int CurrentNodeAmount { get; set; }

        public bool HasProbedNode { get; set; }

        // Common for the WorldMapGuide
        public long SelectedWorldMapObjectId { get; set; }

        public long CandidateWorldMapObjectId { get; set; }

        public long HighlightingWorldMapObjectId { get; set; }

        public bool IsWorldMapObjectOnScreen { get; set; }

        public long CurrentUnitAmountSelected { get; set; }

        public long TempUnitAmountSelected { get; set; }

        public long PreviousUnitAmountSelected { get; set; }

        public int RadarCharacteristicWodId { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            BasicProbePossessedWodId = 0;
            PremiumProbePossessedWodId = 0;
            CurrentNodeAmount = 0;
            HasProbedNode = false;

            SelectedWorldMapObjectId = 0;
            CandidateWorldMapObjectId = 0;
            HighlightingWorldMapObjectId = 0;
            IsWorldMapObjectOnScreen = false;
            CurrentUnitAmountSelected = 0;
            TempUnitAmountSelected = 0;
            PreviousUnitAmountSelected = 0;
            RadarCharacteristicWodId = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            ProspectingSystem prospectingSystem = Systems.Get<ProspectingSystem>();
            // These are stat ids, not probe counts. They are read fresh on every start, so a
            // change in ProspectingSystem takes effect on the next run.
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
