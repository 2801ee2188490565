/*
 * Reports every crafting material quality whose CharacteristicWodId matches the Id of no entry in
 * CraftingMaterialCharacteristics, with one message for each such material. The query is deferred,
 * so the lookup runs only when the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium.Crafting.Metadata;

namespace PELSALIA.Millennium
{
    public class TestCraftingMaterialShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;

            return gameConfig.CraftingMaterialQualities
                .Where(material =>
                    !gameConfig.CraftingMaterialCharacteristics
                        .Where(characteristic => characteristic.Id == material.CharacteristicWodId)
                        .Select(characteristic => material)
                        .Any())
                .Select(material => $"Has wrong characteristic {material.DebugName}");
        }
    }
}
