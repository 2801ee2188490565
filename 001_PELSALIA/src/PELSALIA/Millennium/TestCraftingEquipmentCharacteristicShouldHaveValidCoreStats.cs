/*
 * For every crafting equipment characteristic, looks up each core stat's TargetWodId among the
 * crafting equipment stats and collects one error per stat with no match, so one characteristic
 * can yield several errors.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentCharacteristicShouldHaveValidCoreStats : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            List<string> errors = new List<string>();

            foreach (var characteristics in gameConfig.CraftingEquipmentCharacteristics)
            {
                foreach(var stat in characteristics.CoreStats)
                {
                    // Array.Find returns the element type's default when nothing matches, and the
                    // null check below treats that as a missing stat.
                    var craftingEquipmentStatWod = Array.Find(gameConfig.CraftingEquipmentStats, temp => temp.Id == stat.TargetWodId);
                    if(craftingEquipmentStatWod == null)
                    {
                        // Two core stats that share the same missing id each add their own
                        // message.
                        errors.Add(string.Format("Wrong stat id (doesn't exist in Equipment stats) {0} in {1}", stat.TargetWodId, characteristics.DebugName));
                    }
                }
            }

            return errors;
        }
    }
}
