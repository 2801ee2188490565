/*
 * Reports each crafting equipment blueprint whose EquipmentCharacteristicWodId matches no crafting
 * equipment characteristic Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestCraftingBlueprintsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            // Each blueprint scans the whole characteristic list, so the work is blueprints times
            // characteristics comparisons, and an empty characteristic list flags every blueprint.
            return gameConfig.CraftingEquipmentBlueprints.Where(blueprint => !gameConfig.CraftingEquipmentCharacteristics.Where(characteristic => characteristic.Id == blueprint.EquipmentCharacteristicWodId).Select(characteristic => blueprint).Any()).Select(blueprint => string.Format("Has wrong equipment characteristic {0}", blueprint.DebugName));
        }
    }
}
