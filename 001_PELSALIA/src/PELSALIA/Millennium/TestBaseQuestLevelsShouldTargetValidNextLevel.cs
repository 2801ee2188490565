/*
 * Flags each base quest level whose NextLevelWodId equals its own Id, or is neither 0 nor the Id
 * of any base quest level, with one message naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Quest.MetaData;

namespace PELSALIA.Millennium
{
    public class TestBaseQuestLevelsShouldTargetValidNextLevel : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            QuestsMetadata gameConfig = dataProvider.QuestsMetadata;
            // A level that points at itself fails even though its own Id exists; for example,
            // level 5 with NextLevelWodId 5 is reported.
            return gameConfig.BaseQuestLevels.Where(level => !gameConfig.BaseQuestLevels.Where(nextLevel => level.NextLevelWodId != level.Id && (level.NextLevelWodId == 0 || (nextLevel.Id == level.NextLevelWodId))).Select(nextLevel => level).Any()).Select(level => string.Format("Has wrong NextLevelWodId {0}", level.DebugName));
        }
    }
}
