/*
 * Reports every research military level whose NextLevelWodId is neither 0 nor the Id of a level in
 * the same list.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Research.Metadata;

namespace PELSALIA.Millennium
{
    public class TestResearchMilitaryLevelsShouldHaveAllLevelsLinked : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            ResearchMetadata researchMetadata = dataProvider.ResearchMetadata;

            return researchMetadata.ResearchMilitaryLevels
                .Where(level =>
                    !researchMetadata.ResearchMilitaryLevels
                        .Where(otherLevels => level.NextLevelWodId == 0 || otherLevels.Id == level.NextLevelWodId)
                        .Select(otherLevels => level)
                        .Any())
                .Select(level => $"Has wrong NextResearchLevelWodId {level.DebugName}");
        }
    }
}
