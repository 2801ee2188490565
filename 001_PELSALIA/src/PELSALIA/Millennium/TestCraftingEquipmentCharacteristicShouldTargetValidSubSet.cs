/*
 * Reports each crafting equipment characteristic whose EquipmentSubSetWodId matches the Id of no
 * crafting equipment subset, naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentCharacteristicShouldTargetValidSubSet : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            // Any stops at the first matching subset, so duplicate subset ids do not change
            // whether a characteristic is reported.
            return gameConfig.CraftingEquipmentCharacteristics.Where(characteristic => !gameConfig.CraftingEquipmentSubSets.Where(subset => subset.Id == characteristic.EquipmentSubSetWodId).Select(subset => characteristic).Any()).Select(characteristic => string.Format("Has wrong subset {0}", characteristic.DebugName));
        }
    }
}
