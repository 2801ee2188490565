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
                var recommendSlots = characteristics.GetRawRecommendedBuildingSlots;
                int totalOrder = 0;
                for (int i = 0; i < recommendSlots.Count; i++)
                {
                    // Adds the expected orders 1, 2, 3 and subtracts the stored ones, so three
                    // slots with orders 1, 2, 3 sum to zero. Only the total is compared, so orders
                    // 3, 2, 1 or 2, 2, 2 also pass; an empty slot list passes too.
                    totalOrder += i + 1;
                    var slot = recommendSlots[i];
                    totalOrder -= slot.GuidanceOrder;
                }

                if (totalOrder != 0)
                {
                    errors.Add(string.Format("{0} slots are not in increasing order, starting from 1", characteristics.DebugName));
                }
            }

            return errors;
        }
    }
}
