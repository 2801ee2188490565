/*
 * Reports every daily quest level whose TargetCharacteristicWodId equals the Id of no entry in
 * DailyQuests, with one message for each such level.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Quest.MetaData;

namespace PELSALIA.Millennium
{
    public class TestDailyQuestLevelsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            QuestsMetadata questsMetadata = dataProvider.QuestsMetadata;

            // If DailyQuests is empty, every level is reported, because Any finds nothing to
            // match.
            return questsMetadata.DailyQuestLevels
                .Where(level =>
                    !questsMetadata.DailyQuests
                        .Where(characteristic => characteristic.Id == level.TargetCharacteristicWodId)
                        .Any())
                .Select(level => $"Has wrong characteristic {level.DebugName}");
        }
    }
}
