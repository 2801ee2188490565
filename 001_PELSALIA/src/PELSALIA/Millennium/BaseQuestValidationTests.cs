/*
 * Checks quest base levels: each level must target an existing base characteristic, and each
 * "haveStatValue" requirement on a level must target a main base stat.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Quest.MetaData;

namespace PELSALIA.Millennium
{
    public class TestBaseQuestLevelsShouldTargetValidCharacteristics : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var questsMetadata = dataProvider.QuestsMetadata;

            // This is a deferred LINQ query, so nothing is checked until the caller enumerates it.
            // Each level scans all characteristics and yields one message when none has its
            // TargetCharacteristicWodId.
            return from level in questsMetadata.BaseQuestLevels
                   where !questsMetadata.BaseQuestCharacteristics.Any(characteristic => characteristic.Id == level.TargetCharacteristicWodId)
                   select $"Has wrong characteristic {level.DebugName}";
        }
    }

    public class TestBaseQuestLevelShouldHaveValidRequirementStatTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;
            var stats = dataProvider.StatsMetadata;

            // Only MainBaseStats are collected, so a target found in no other stat group fails
            // here.
            var statsWod = new List<StatWod>();
            statsWod.AddRange(stats.MainBaseStats);

            var errors = new List<string>();
            foreach (var questLevel in questsMetadata.BaseQuestLevels)
            {
                // Levels with a null or empty Requirements list have nothing to check and are
                // skipped.
                if (questLevel.Requirements == null || questLevel.Requirements.Count == 0)
                {
                    continue;
                }

                foreach (var requirement in questLevel.Requirements)
                { 
                    var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == requirement.TypeId);
                    if (requirementTypeWod == null)
                    {
                        errors.Add("couldnt find requirementType with Id " + requirement.TypeId);
                        // An unknown requirement type ends the whole test, so requirements and
                        // levels after it are not checked.
                        return errors;
                    }

                    if (requirementTypeWod.RequirementType == "haveStatValue")
                    {
                        var statWod = statsWod.Find(item => item.Id == requirement.TargetId);
                        if (statWod == null)
                        {
                            // One message for each "haveStatValue" requirement whose TargetId is
                            // not in MainBaseStats; checking continues with the next requirement.
                            errors.Add($"Wrong targetWodId for requirementType {"haveStatValue"} (doesn't exist in ResearchCharacteristics) {requirement.TargetId} in {questLevel.DebugName}");
                        }
                    }
                }
            }

            return errors;
        }
    }
}
