/*
 * Reports every research military level whose TargetCharacteristicWodId matches no Id in
 * ResearchMilitaryCharacteristics, with one message for each such level.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Research.Metadata;

namespace PELSALIA.Millennium
{
    public class TestResearchMilitaryLevelsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            ResearchMetadata researchMetadata = dataProvider.ResearchMetadata;

            // Levels are checked in list order, and each one rescans the full characteristic list;
            // nothing is evaluated until the result is enumerated.
            return researchMetadata.ResearchMilitaryLevels
                .Where(level =>
                    !researchMetadata.ResearchMilitaryCharacteristics
                        .Where(characteristic => characteristic.Id == level.TargetCharacteristicWodId)
                        .Select(characteristic => level)
                        .Any())
                .Select(level => $"Has wrong category {level.DebugName}");
        }
    }
}
