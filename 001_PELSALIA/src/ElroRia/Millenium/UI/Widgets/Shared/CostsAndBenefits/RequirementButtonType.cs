/*
 * Button kinds for requirements; Free is 0, the default of an unset value.
 */
namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    public enum RequirementButtonType
    {
        Free = 0,
        Speedup = 1,
        GetMore = 2,
        Goto = 3,
        Build = 4,
        Help = 5
    }
}
