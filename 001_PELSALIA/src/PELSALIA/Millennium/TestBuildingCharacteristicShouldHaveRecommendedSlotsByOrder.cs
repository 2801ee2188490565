/*
 * Checks each building characteristic's raw recommended slots and reports a characteristic when
 * its slots' GuidanceOrder values do not run 1, 2, 3 and so on by list position.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium; 

namespace PELSALIA.Millennium
{
    public class TestBuildingCharacteristicShouldHaveRecommendedSlotsByOrder : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            BuildingsMetadata gameConfig = dataProvider.BuildingsMetadata;
            List<string> errors = new List<string>();

            foreach (var characteristics in gameConfig.BuildingCharacteristics)
            {
                // Slots are read in stored list order, so the position in this list alone sets the
                // order each slot is expected to carry.
                var recommendSlots = characteristics.GetRawRecommendedBuildingSlots;
                int totalOrder = 0;
                for (int i = 0; i < recommendSlots.Count; i++)
                {
                    // Counts slots whose stored order differs from the expected order 1, 2, 3,
                    // so three slots with orders 1, 2, 3 give zero; an empty slot list passes too.
                    var slot = recommendSlots[i];
                    if (slot.GuidanceOrder != i + 1)
                    {
                        totalOrder++;
                    }
                }

                // Gives one message per characteristic however many slots are off; for example,
                // orders 1, 3, 2 count two mismatches yet add a single error.
                if (totalOrder != 0)
                {
                    errors.Add(string.Format("{0} slots are not in increasing order, starting from 1", characteristics.DebugName));
                }
            }

            return errors;
        }
    }
}
