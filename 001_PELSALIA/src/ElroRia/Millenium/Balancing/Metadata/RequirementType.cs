/*
 * Holds the string identifiers for requirement kinds as compile-time constants, so they can serve
 * as switch case labels and are copied into each calling assembly at build time; a changed value
 * only reaches assemblies that are rebuilt. Each value is its constant's name with a lowercase
 * first letter, for example HaveBuilding is "haveBuilding".
 */
namespace ElroRia.Millenium.Balancing.Metadata
{
    public static class RequirementType
    {
        public const string HaveBuilding = "haveBuilding";

        public const string HaveLevel = "haveLevel";

        public const string HaveResearch = "haveResearch";

        public const string HaveResearchLevel = "haveResearchLevel";

        public const string HaveQuest = "haveQuest";

        public const string HaveHeroLevel = "haveHeroLevel";

        public const string HaveAction = "haveAction";

        public const string HaveStatValue = "haveStatValue";

        public const string HaveStatDeltaIncreased = "haveStatDeltaIncreased";

        public const string HaveHistoricalStatDeltaIncreased = "haveHistoricalStatDeltaIncreased";

        public const string HaveHistoricalStatValue = "haveHistoricalStatValue";

        public const string HaveBuildingLevel = "haveBuildingLevel";

        public const string StartResearchLevel = "startResearchLevel";

        public const string StartTrainingUnit = "startTrainingUnit";

        public const string StartTrainingTrap = "startTrainingTrap";
    }
}
