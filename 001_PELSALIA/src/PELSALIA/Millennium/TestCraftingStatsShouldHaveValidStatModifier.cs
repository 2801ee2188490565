/*
 * Checks that each crafting equipment stat has a stat modifier with the same Id in the stats
 * metadata, and collects one message for each stat that has none.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;

namespace PELSALIA.Millennium
{
        public class TestCraftingStatsShouldHaveValidStatModifier : IBalancingTest
        {
            public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
            {
                var craftingMetadata = dataProvider.CraftingMetadata;
                var statsMetadata = dataProvider.StatsMetadata;
                
                var testResults = new List<string>();
                foreach (var stat in craftingMetadata.CraftingEquipmentStats)
                {
                    // Check if current stat has a matching stat modifier
                    var statModifier = System.Array.Find(statsMetadata.StatModifiers, temp => temp.Id == stat.Id);

                    if(statModifier == null)
                    {
                        testResults.Add($"Stat {stat.DebugName} doesn't have stat modifier!");
                    }
                }

                return testResults;
            }
        } 
}
