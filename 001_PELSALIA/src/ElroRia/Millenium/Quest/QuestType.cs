/*
 * Quest kinds; BaseQuest is 0, so unset values read as base quests.
 */
namespace ElroRia.Millenium.Quest
{
    public enum QuestType
    {
        BaseQuest = 0,
        DailyQuest = 1,
        DailyMissions = 2,
        AllianceMissions = 3
    }
}
