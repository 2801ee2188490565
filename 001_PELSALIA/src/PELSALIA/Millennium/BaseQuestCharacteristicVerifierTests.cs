/*
 * Checks quest base characteristics against the rest of the balancing data, with one
 * IBalancingTest class per rule; each TestWithConfig returns the error messages it finds, and an
 * empty list when the rule holds. Six of the classes look up each characteristic's
 * CompletingCondition.TypeWodId in GameConfig.Requirements. They act only on characteristics whose
 * RequirementType equals one fixed string, and require the TargetWodId to exist in the table for
 * that type. They also report when no characteristic of that type exists at all. The last two
 * classes check the GoTo type and, when one is set, the guidance id. In every class an unknown
 * type, GoTo or guidance id ends the test at once and returns only the errors gathered so far.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UI.Metadata;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Requires the TargetWodId of every "haveHistoricalStatValue" characteristic to be an Id in
    /// QuestsMetadata.HistoricalStats.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidHistoricalStatTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                
                // Array.Find scans Requirements in order and returns the first item with a
                // matching Id, or null when none matches; with duplicate Ids the first one decides
                // the type.
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements,item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    // Returning here skips every later characteristic and also the count check.
                    // For example, with three characteristics whose second has an unknown type id,
                    // only errors from the first one plus this message come back.
                    return errors;
                }
                
                // Exact, case-sensitive string match; characteristics of any other requirement
                // type are neither checked nor counted.
                if (requirementTypeWod.RequirementType == "haveHistoricalStatValue")
                {
                    count++;
                    var stat = System.Array.Find(questsMetadata.HistoricalStats, item => item.Id == characteristic.CompletingCondition.TargetWodId);
                    if (stat == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"haveHistoricalStatValue"} (doesn't exist in HistoricalStats) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            // Requires at least one characteristic of this type. An empty BaseQuestCharacteristics
            // array yields exactly this one message.
            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"haveHistoricalStatValue"}");
            }

            return errors;
        }
    }
    
    /// <summary>
    /// Same pattern for "haveBuildingLevel", whose targets must be Ids in
    /// BuildingsMetadata.BuildingCharacteristics.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidBuildingLevelTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    return errors;
                }
               
                if (requirementTypeWod.RequirementType == "haveBuildingLevel")
                {
                    count++;
                    // Looked up in BuildingCharacteristics; the "haveBuilding" test in the next
                    // class uses BuildingLevels instead.
                    var building = System.Array.Find(dataProvider.BuildingsMetadata.BuildingCharacteristics, item => item.Id == characteristic.CompletingCondition.TargetWodId);
                    if (building == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"haveBuildingLevel"} (doesn't exist in BuildingCharacteristics) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"haveBuildingLevel"}");
            }

            return errors;
        }
    }
    
    /// <summary>
    /// Same pattern for "haveBuilding", whose targets must be Ids in
    /// BuildingsMetadata.BuildingLevels.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidBuildingTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                   
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    return errors;
                }

                if (requirementTypeWod.RequirementType == "haveBuilding")
                {
                    count++;
                    // A missing target adds one message and the loop goes on, so every bad target
                    // of this type is reported.
                    var building = System.Array.Find(dataProvider.BuildingsMetadata.BuildingLevels, item => item.Id == characteristic.CompletingCondition.TargetWodId);
                    if (building == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"haveBuilding"} (doesn't exist in BuildingsLevels) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"haveBuilding"}");
            }

            return errors;
        }
    }
    
    /// <summary>
    /// Same pattern for "haveResearchLevel", whose targets may be the Id of a characteristic in any
    /// of the five research groups.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidResearchLevelTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;
            var researchMetadata = dataProvider.ResearchMetadata;

            // Merging the five groups into one list, once before the loop, lets a target match
            // whichever group holds it. List.AddRange throws on a null group, so every group must
            // be present in the data.
            var researchCharacteristics = new List<ResearchCharacteristicWod>();
            researchCharacteristics.AddRange(researchMetadata.ResearchCraftingCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchEconomyCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchMilitaryCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchProspectCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchTrapsCharacteristics);

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    return errors;
                }

                if (requirementTypeWod.RequirementType == "haveResearchLevel")
                {
                    count++;

                    var researchCharacteristicTargetWodId = characteristic.CompletingCondition.TargetWodId;
                    // List.Find returns the first characteristic with that Id, or null when no
                    // group has it.
                    var researchCharacteristicWod = researchCharacteristics.Find(item => item.Id == researchCharacteristicTargetWodId);
                    if (researchCharacteristicWod == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"haveResearchLevel"} (doesn't exist in ResearchCharacteristics) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"haveResearchLevel"}");
            }

            return errors;
        }
    }

    /// <summary>
    /// Same as the research-level test but for "startResearchLevel"; it builds its own merged list
    /// of the five research groups.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidStartResearchTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;
            var researchMetadata = dataProvider.ResearchMetadata;
            
            var researchCharacteristics = new List<ResearchCharacteristicWod>();
            researchCharacteristics.AddRange(researchMetadata.ResearchCraftingCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchEconomyCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchMilitaryCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchProspectCharacteristics);
            researchCharacteristics.AddRange(researchMetadata.ResearchTrapsCharacteristics);

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    return errors;
                }

                if (requirementTypeWod.RequirementType == "startResearchLevel")
                {
                    count++;

                    var researchCharacteristicTargetWodId = characteristic.CompletingCondition.TargetWodId;
                    var researchCharacteristicWod = researchCharacteristics.Find(item => item.Id == researchCharacteristicTargetWodId);
                    if (researchCharacteristicWod == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"startResearchLevel"} (doesn't exist in ResearchCharacteristics) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"startResearchLevel"}");
            }

            return errors;
        }
    }
    
    /// <summary>
    /// Same pattern for "startTrainingUnit", whose targets must be Ids in GameConfig.Units.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidStartTrainingUnitTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            int count = 0;
            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                var requirementTypeWod = System.Array.Find(gameConfig.Requirements, item => item.Id == characteristic.CompletingCondition.TypeWodId);
                if (requirementTypeWod == null)
                {
                    errors.Add("couldnt find requirementType with Id " + characteristic.CompletingCondition.TypeWodId);
                    return errors;
                }

                if (requirementTypeWod.RequirementType == "startTrainingUnit")
                {
                    count++;
                    var unitB = System.Array.Find(gameConfig.Units, item => item.Id == characteristic.CompletingCondition.TargetWodId);
                    if (unitB == null)
                    {
                        errors.Add($"Wrong targetWodId for requirementType {"startTrainingUnit"} (doesn't exist in Units) {characteristic.CompletingCondition.TargetWodId} in {characteristic.DebugName}");
                    }
                }
            }

            if (count == 0)
            {
                errors.Add($"there is no baseQuestsCharacteristics of requirementType {"startTrainingUnit"}");
            }

            return errors;
        }
    }

    /// <summary>
    /// Every characteristic's GoTo.TypeWodId must be an Id in GameConfig.GoToTypes. There is no
    /// count check, so an empty characteristics array passes with no errors.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidGoToType : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                var goToTypeWod = System.Array.Find(gameConfig.GoToTypes,item => item.Id == characteristic.GoTo.TypeWodId);
                if (goToTypeWod == null)
                {
                    errors.Add($"couldnt find GoToType with Id {characteristic.GoTo.TypeWodId} for questCharacteristic {characteristic.DebugName}");
                    // Stops at the first unknown GoTo type, so this test returns at most one
                    // message.
                    return errors;
                }
            }

            return errors;
        }
    }

    /// <summary>
    /// Guidance is optional: only characteristics with a positive GuidanceWodId must match an Id in
    /// GameConfig.Guidances.
    /// </summary>
    public class TestBaseQuestCharacteristicShouldHaveValidGuidanceTarget : IBalancingTest
    {
        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var gameConfig = dataProvider.GameConfig;
            var questsMetadata = dataProvider.QuestsMetadata;

            var errors = new List<string>();
            foreach (var characteristic in questsMetadata.BaseQuestCharacteristics)
            {
                // A value of zero or below means no guidance; for example a GuidanceWodId of 0 is
                // never looked up.
                if (characteristic.GuidanceWodId > 0)
                {
                    var guidanceWod = System.Array.Find(gameConfig.Guidances, item => item.Id == characteristic.GuidanceWodId);
                    if (guidanceWod == null)
                    {
                        errors.Add($"couldnt find Guidance with Id {characteristic.GuidanceWodId} for questCharacteristic {characteristic.DebugName}");
                        // Stops at the first unknown guidance id, so at most one message is
                        // returned.
                        return errors;
                    }
                }
            }

            return errors;
        }
    }
}
