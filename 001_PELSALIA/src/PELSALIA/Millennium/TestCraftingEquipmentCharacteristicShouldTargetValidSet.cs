/*
 * Reports each crafting equipment characteristic whose EquipmentSetWodId matches the Id of no
 * crafting equipment set, one message per characteristic naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentCharacteristicShouldTargetValidSet : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            // No id value is exempt here, so every characteristic must point at an existing set.
            return gameConfig.CraftingEquipmentCharacteristics.Where(characteristic => !gameConfig.CraftingEquipmentSets.Where(set => set.Id == characteristic.EquipmentSetWodId).Select(set => characteristic).Any()).Select(characteristic => string.Format("Has wrong set {0}", characteristic.DebugName));
        }
    }
}
