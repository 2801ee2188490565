/*
 * Reports each research prospect level whose TargetCharacteristicWodId matches no research
 * prospect characteristic Id, with a message naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentLevelsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            // Reads research metadata rather than crafting metadata, so the levels checked are
            // research prospect levels.
            var gameConfig = dataProvider.ResearchMetadata;
            return gameConfig.ResearchProspectLevels.Where(level => !gameConfig.ResearchProspectCharacteristics.Where(characteristic => characteristic.Id == level.TargetCharacteristicWodId).Select(characteristic => level).Any()).Select(level => string.Format("Has wrong category {0}", level.DebugName));
        }
    }
}
