/*
 * Reports each consumable whose CategoryWodId matches the Id of no consumable group, giving one
 * message per consumable that names its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestConsumablesShouldTargetValidCharacteristic : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            ConsumablesMetadata gameConfig = dataProvider.ConsumablesMetadata;
            // The inner Select only maps matches back to the consumable, so Any alone decides
            // whether it is reported.
            return gameConfig.Consumables.Where(consumableWod => !gameConfig.ConsumableGroups.Where(characteristic => characteristic.Id == consumableWod.CategoryWodId).Select(characteristic => consumableWod).Any()).Select(consumableWod => string.Format("Has wrong category {0}", consumableWod.DebugName));
        }
    }
}
