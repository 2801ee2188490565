/*
 * Skill widget states; RequirementLocked is 0, the default of an unset state.
 */
namespace ElroRia.Millenium.SkillTree
{
    public enum SkillWidgetDisplayState
    {
        RequirementLocked = 0x0,
        ResourceLocked = 0x1,
        Available = 0x2,
        InProgress = 0x3,
        Maxed = 0x4,
    }
}
