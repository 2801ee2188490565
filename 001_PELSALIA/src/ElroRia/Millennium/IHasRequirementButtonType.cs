/*
 * Chooses a requirement button type from a target ID and a quantity.
 */
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;

namespace ElroRia.Millennium
{
    public interface IHasRequirementButtonType
    {
        RequirementButtonType GetButtonType(long targetId, int quantity);
    }
}
