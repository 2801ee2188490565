/*
 * Base quest groups; Recommended is 0 and so is the default value.
 */
namespace ElroRia.Millenium.Quest.Handlers
{
    public enum BaseQuestCategoryType
    {
        Recommended = 0,
        Done = 1,
        Other = 2
    }
}
