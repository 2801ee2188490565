/*
 * Reports each crafting equipment characteristic whose EquipmentSlotWodId matches the Id of no
 * crafting equipment slot, naming its DebugName.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentCharacteristicShouldTargetValidSlot : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            // The query is lazy, so the slots are read when the caller enumerates the result, not
            // when this method returns.
            return gameConfig.CraftingEquipmentCharacteristics.Where(characteristic => !gameConfig.CraftingEquipmentSlots.Where(slot => slot.Id == characteristic.EquipmentSlotWodId).Select(slot => characteristic).Any()).Select(characteristic => string.Format("Has wrong slot {0}", characteristic.DebugName));
        }
    }
}
