/*
 * String constants naming each task type, with conversions to and from TaskTypeEnum and a helper
 * that builds per-type unique ids. EnumToStringType returns null for enum values it has no case
 * for. StringTypeToEnum maps any unknown or null string to None. So the two conversions are not
 * exact inverses. Task and ScriptableTaskType build their unique ids through CreateUniqueIdFrom.
 */
namespace ElroRia.Millenium.Tasks.Data
{
    public static class TaskType
    {
        public const string MARCH = "MARCH";
        public const string RALLY = "RALLY";
        public const string BUILDING = "BUILDING";
        public const string UNIT = "UNIT";
        public const string TRAP = "TRAP";
        public const string HOSPITAL = "HOSPITAL";
        public const string RESEARCH = "RESEARCH";
        public const string NONE = "NONE";
        public const string ALLIANCEMISSION = "ALLIANCEMISSION";
        public const string DAILYMISSION = "DAILYMISSION";
        public const string CRAFTING = "CRAFTING";


        /// <summary>
        /// Example: TaskTypeEnum.Rally gives "RALLY". An enum value without a case here gives null,
        /// and ScriptableTaskType.IsAssetValid treats that null as invalid.
        /// </summary>
        public static string EnumToStringType(TaskTypeEnum taskTypeEnum)
        {
            switch (taskTypeEnum)
            {
                case TaskTypeEnum.March:
                    return MARCH;
                case TaskTypeEnum.Rally:
                    return RALLY;
                case TaskTypeEnum.Building:
                    return BUILDING;
                case TaskTypeEnum.Unit:
                    return UNIT;
                case TaskTypeEnum.Trap:
                    return TRAP;
                case TaskTypeEnum.Hospital:
                    return HOSPITAL;
                case TaskTypeEnum.Research:
                    return RESEARCH;
                case TaskTypeEnum.None:
                    return NONE;
                case TaskTypeEnum.Alliancemission:
                    return ALLIANCEMISSION;
                case TaskTypeEnum.Dailymission:
                    return DAILYMISSION;
                case TaskTypeEnum.Crafting:
                    return CRAFTING;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "MARCH" gives March, but "march", "NONE", null and
        /// any other string all fall through to None.
        /// </summary>
        public static TaskTypeEnum StringTypeToEnum(string taskType)
        {
            var type = TaskTypeEnum.None;

            switch (taskType)
            {
                case MARCH:
                    type = TaskTypeEnum.March;
                    break;
                case RALLY:
                    type = TaskTypeEnum.Rally;
                    break;
                case BUILDING:
                    type = TaskTypeEnum.Building;
                    break;
                case UNIT:
                    type = TaskTypeEnum.Unit;
                    break;
                case TRAP:
                    type = TaskTypeEnum.Trap;
                    break;
                case HOSPITAL:
                    type = TaskTypeEnum.Hospital;
                    break;
                case RESEARCH:
                    type = TaskTypeEnum.Research;
                    break;
                case ALLIANCEMISSION:
                    type = TaskTypeEnum.Alliancemission;
                    break;
                case DAILYMISSION:
                    type = TaskTypeEnum.Dailymission;
                    break;
                case CRAFTING:
                    type = TaskTypeEnum.Crafting;
                    break;
                default:
                    type = TaskTypeEnum.None;
                    break;
            }

            return type;
        }

        /// <summary>
        /// No separator is inserted: type "UNIT" with id 42 yields "UNIT42".
        /// </summary>
        public static string CreateUniqueIdFrom(string taskType, long uniqueIdPerType)
        {
            return taskType + uniqueIdPerType;
        }
    }
}
