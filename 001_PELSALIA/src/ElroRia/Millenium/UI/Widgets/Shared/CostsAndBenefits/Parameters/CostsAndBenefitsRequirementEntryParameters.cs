/*
 * Data for one requirement row: the requirement, whether it is met, and an optional button with
 * its parameters and visibility flag.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  public sealed class CostsAndBenefitsRequirementEntryParameters : CostsAndBenefitsBaseEntryParameters
  {
    public ActualRequirementWod RequirementWod;
    public bool IsFulfilled;
    public DefaultButtonParameters ButtonParameters;
    public bool ShowButton;
  }
}
