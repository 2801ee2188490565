/*
 * Reports every offer price whose TargetOfferWodId matches no Id in OfferCharacteristics, with one
 * message for each such offer price.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Balancing;
namespace PELSALIA.Millennium
{
    public class TestOfferPricesShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            GameConfig gameConfig = dataProvider.GameConfig;

            // The query is deferred: the scan of OfferCharacteristics runs for each offer price
            // only when the caller enumerates the result.
            return gameConfig.OfferPrices
                .Where(item =>
                    !gameConfig.OfferCharacteristics.
                        Where(characteristic => characteristic.Id == item.TargetOfferWodId)
                        .Select(characteristic => item)
                        .Any())
                .Select(item => $"Has wrong category {item.DebugName}");
        }
    }
}
