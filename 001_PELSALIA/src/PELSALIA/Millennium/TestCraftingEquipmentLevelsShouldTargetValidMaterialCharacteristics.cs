/*
 * Walks every crafting equipment level's MaterialCosts and collects one error per cost whose Id
 * matches no crafting material characteristic, naming the cost Id and the level's DebugName.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class TestCraftingEquipmentLevelsShouldTargetValidMaterialCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            List<string> errors = new List<string>();

            foreach (var characteristics in gameConfig.CraftingEquipmentLevels)
            {
                foreach (var cost in characteristics.MaterialCosts)
                {
                    // The cost's own Id is compared directly with material characteristic Ids, and
                    // Array.Find yields null when none matches; two costs on the same missing id
                    // report twice.
                    var craftingEquipmentStatWod = Array.Find(gameConfig.CraftingMaterialCharacteristics, temp => temp.Id == cost.Id);
                    if (craftingEquipmentStatWod == null)
                    {
                        errors.Add(string.Format("Wrong material cost {0} in {1}", cost.Id, characteristics.DebugName));
                    }
                }
            }

            return errors;
        }
    }
}
