/*
 * Checks every crafting material quality and reports each one whose Quality lies outside 1 to 6.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class TestCraftingMaterialShouldHaveValidQuality : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            CraftingMetadata gameConfig = dataProvider.CraftingMetadata;
            List<string>  errors = new List<string>();

            foreach(var material in gameConfig.CraftingMaterialQualities)
            {
                // Both bounds are inclusive: 1 and 6 pass, while 0 and 7 fail. The message below
                // repeats the same limits as literals, so changing the range means changing both
                // places.
                if (material.Quality < 1 || material.Quality > 6)
                {
                    errors.Add(string.Format("{0} has wrong quality {1} (should be {2} - {3})", material.DebugName, material.Quality, 1, 6));
                }
            }

            return errors;
        }
    }
}
