/*
 * Reports every crafting material characteristic whose FamilyWodId matches no Id in
 * CraftingMaterialFamilies, with one message for each such characteristic.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium.Crafting.Metadata;

namespace PELSALIA.Millennium
{
    public class TestCraftingMaterialShouldTargetValidFamilies : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;

            // Each characteristic scans the whole family list, so the cost grows with
            // characteristics times families, and nothing runs until the result is enumerated.
            return gameConfig.CraftingMaterialCharacteristics
                .Where(materialCharacteristic =>
                    !gameConfig.CraftingMaterialFamilies
                        .Where(family => family.Id == materialCharacteristic.FamilyWodId)
                        .Select(family => materialCharacteristic)
                        .Any())
                .Select(materialCharacteristic => $"Has wrong fami;ly {materialCharacteristic.DebugName}");
        }
    }
}
