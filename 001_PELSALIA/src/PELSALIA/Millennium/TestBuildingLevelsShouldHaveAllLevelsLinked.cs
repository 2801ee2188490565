/*
 * Reports each building level whose NextLevelWodId is neither -1 nor the Id of another building
 * level, with a message naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestBuildingLevelsShouldHaveAllLevelsLinked : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
        BuildingsMetadata gameConfig = dataProvider.BuildingsMetadata;
        // A level whose NextLevelWodId is its own Id fails unless a second entry shares that Id.
        return gameConfig.BuildingLevels.Where(level => !gameConfig.BuildingLevels.Where(otherLevels => level.NextLevelWodId == -1 || (otherLevels.Id == level.NextLevelWodId && otherLevels != level)).Select(otherLevels => level).Any()).Select(level => string.Format("Has wrong UpgradeId {0}", level.DebugName));
        }
    }
}
