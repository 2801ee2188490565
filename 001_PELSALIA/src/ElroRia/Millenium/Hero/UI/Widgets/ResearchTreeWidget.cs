using PELSALIA.Millennium;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.SkillTree;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>
namespace ElroRia.Millenium.Hero.UI.Widgets
{
    /// <summary>
    /// Uses the SkillTreeWidget behaviour unchanged, so the research tree can be used as its own
    /// component type.
    /// </summary>
    public class ResearchTreeWidget : SkillTreeWidget
    {
    }
}
/** @} */ // end of Research
