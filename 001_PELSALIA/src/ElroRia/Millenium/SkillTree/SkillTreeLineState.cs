/*
 * Skill tree line states; LIT is 0, so an unset line reads as lit.
 */
namespace ElroRia.Millenium.SkillTree
{
    public enum SkillTreeLineState
    {
        LIT = 0x0,
        UNLIT = 0x1,
        PARTIAL = 0x2,
    }
}
