/*
 * Reports every vault level whose MinimumOfferPriceIdToUnlockBuildingLevel equals the OfferPriceId
 * of no entry in OfferPrices.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELSALIA.Millennium
{
    public class TestVaultLevelsShouldHaveValidPricePoint : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;

            return gameConfig.VaultLevels
                .Where(level =>
                    !gameConfig.OfferPrices
                        .Where(offersPrices => offersPrices.OfferPriceId == level.MinimumOfferPriceIdToUnlockBuildingLevel)
                        .Select(offersPrices => level)
                        .Any())
                .Select(level => $"Has unexisting price point {level.DebugName}");
        }
    }
}
