/*
 * Keeps world-map selection state for a base quest guide. The selected object and tile ids are
 * zeroed on each reset, and the only value filled at start is the radar building characteristic id
 * from MillenniumBuildingSystem. Ending the guide needs no cleanup, so OnGuideEnded is empty.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestUnobtainiumDeliveredGuide : SingleGuide, IWorldMapGuide
    {
        #region Properties

        public long SelectedWorldMapObjectId { get; set; }

        public int SelectedWorldMapTileId { get; set; }

        public int RadarCharacteristicWodId { get; set; }

        #endregion

        #region Guide Overrides

        protected override void ResetFields()
        {
            SelectedWorldMapObjectId = 0;
            SelectedWorldMapTileId = 0;
            RadarCharacteristicWodId = 0;
        }

        protected override void BeginGuide(int questWodId)
        {
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            RadarCharacteristicWodId = buildingSystem.Helper.RadarCharacteristicId.Id;
        }

        protected override void OnGuideEnded()
        {
            
        }

        #endregion
    }
}
