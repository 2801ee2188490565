/*
 * Builds the parameters for one requirement or cost row: its id, a colorized description, a
 * fulfilled flag, button visibility and a button setup. Requirements take their button type and
 * action from the requirement systems. Costs always use the GetMore button, with an action from
 * the info handler registered for the cost's id and quantity. Each button setup starts from a
 * per-type entry in the shared RequirementButtonParameters table and then gets the row's own
 * action.
 */
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Config;
using System;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  public sealed class RequirementEntryParameters : CostsAndBenefitsBaseEntryParameters
  {
    public bool IsFulfilled;
    public DefaultButtonParameters ButtonParameters;
    public bool ShowButton;

    public static RequirementEntryParameters CreateRequirementParam(
      IActualRequirementWod requirementWod,
      RequirementButtonParameters requirementButtonParameters)
    {
      // Description, fulfilment and button visibility come from RequirementsSystem, while the
      // button type comes from MillenniumRequirementsSystem in GetRequirementButtonType.
      RequirementsSystem system = Systems.Get<RequirementsSystem>();
      return new RequirementEntryParameters()
      {
        WodId = requirementWod.TargetId,
        Description = system.GetColorizedDescription(requirementWod, system.RequirementMetColor, system.RequirementUnmetColor),
        IsFulfilled = system.GetFulfilled(requirementWod),
        ShowButton = system.GetButtonVisible(requirementWod),
        ButtonParameters = RequirementEntryParameters.CreateButtonParams(RequirementEntryParameters.GetRequirementButtonType(requirementWod), system.GetButtonAction(requirementWod), requirementButtonParameters)
      };
    }

    public static RequirementEntryParameters CreateCostParam(
      IQuantityItemWod costWod,
      RequirementButtonParameters requirementButtonParameters)
    {
      // Cost rows read every value from MillenniumRequirementsSystem and take their action from
      // the handler for costWod.Id.
      MillenniumRequirementsSystem system = Systems.Get<MillenniumRequirementsSystem>();
      IWodIdInfoProvider wodIdInfoProvider = Systems.Get<IWodIdInfoProvider>();
      return new RequirementEntryParameters()
      {
        WodId = costWod.Id,
        Description = system.GetColorizedDescription(costWod, system.RequirementMetColor, system.RequirementUnmetColor),
        IsFulfilled = system.GetFulfilled(costWod),
        ShowButton = system.GetButtonVisible(costWod),
        ButtonParameters = RequirementEntryParameters.CreateButtonParams(RequirementButtonType.GetMore, wodIdInfoProvider.GetHandler(costWod.Id).GetOnGetMoreAction(costWod.Id, (long) costWod.Quantity), requirementButtonParameters)
      };
    }

    private static RequirementButtonType GetRequirementButtonType(
      IActualRequirementWod requirementWod)
    {
      return Systems.Get<MillenniumRequirementsSystem>().GetButtonType(requirementWod);
    }

    /// <summary>
    /// Looks up the setup for buttonType in the table and returns the Clone result with its Action
    /// replaced.
    /// </summary>
    public static DefaultButtonParameters CreateButtonParams(
      RequirementButtonType buttonType,
      Action buttonAction,
      RequirementButtonParameters requirementButtonParameters)
    {
      // The action is set on the cloned result, not on the table entry that every row reads.
      DefaultButtonParameters buttonParameters = requirementButtonParameters[buttonType].Clone();
            buttonParameters.Action = buttonAction;
      return buttonParameters;
    }
  }
}
