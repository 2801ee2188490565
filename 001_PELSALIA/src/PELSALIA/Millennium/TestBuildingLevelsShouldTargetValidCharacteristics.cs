/*
 * Reports every building level whose CharacteristicId matches no building characteristic's Id, one
 * message per level; if there are no characteristics at all, every level is reported.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestBuildingLevelsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            BuildingsMetadata gameConfig = dataProvider.BuildingsMetadata;
            return gameConfig.BuildingLevels.Where(level => !gameConfig.BuildingCharacteristics.Where(characteristic => characteristic.Id == level.CharacteristicId).Any()).Select(level => string.Format("Has wrong characteristic {0}", level.DebugName));
        }
    }
}
