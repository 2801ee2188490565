/*
 * Category strings for actions, built at compile time by joining two folder prefixes to names,
 * plus an editor icon path.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Constant values for Actions
    /// </summary>
    internal static class ActionConstants
    {
        /// <summary>
        /// The prefix ends with a slash so each joined constant reads as a path, e.g.
        /// TASK_CATEGORY_QUEST becomes "PlayerBase/Quests"; it is private, so only the composed
        /// values are visible.
        /// </summary>
        private const string TASK_CATEGORY_PLAYER_BASE_FOLDER = "PlayerBase/";

        internal const string TASK_ALLIANCE = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Alliance";
        internal const string TASK_CATEGORY_QUEST = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Quests";
        internal const string TASK_CATEGORY_BUILDING = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Building";
        internal const string TASK_CATEGORY_RESEARCH = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Research";
        internal const string TASK_CATEGORY_STATS = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Stats";
        internal const string TASK_CATEGORY_UNITS = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Units";
        internal const string TASK_CATEGORY_PROSPECTING = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Prospecting";
        internal const string TASK_CATEGORY_TASKS = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Task List";
        internal const string TASK_CATEGORY_CONSUMABLES = TASK_CATEGORY_PLAYER_BASE_FOLDER + "Consumables";

        /// <summary>
        /// World-map categories are joined the same way: TASK_CATEGORY_MARCHES becomes
        /// "WorldMap/Marches".
        /// </summary>
        private const string TASK_CATEGORY_WORLD_MAP_FOLDER = "WorldMap/";

        internal const string TASK_CATEGORY_WORLD_MAP_OBJECTS = TASK_CATEGORY_WORLD_MAP_FOLDER + "WorldObjects";
        internal const string TASK_CATEGORY_MARCHES = TASK_CATEGORY_WORLD_MAP_FOLDER + "Marches";

        /// <summary>
        /// The remaining categories take no folder prefix, so they sit at the top level.
        /// </summary>
        internal const string TASK_UI = "UI";

        internal const string TASK_GUIDE = "Guide";

        internal const string TASK_EVENTS = "Events";

        internal const string TASK_SAVE_SYSTEM = "SaveSystem";

        internal const string TASK_NETWORK = "Network";

        internal const string TASK_WINDOWS_BATCH = "Windows batch";
        
        internal const string TASK_EVA = "Eva Display";

        /// <summary>
        /// Points into an Editor folder under Assets; like the other members it is internal, so it
        /// is visible only within this assembly.
        /// </summary>
        internal const string ICON_PATH = "Assets/ElroRia/Millenium/Art/Guidance/Editor/";
    }
}
