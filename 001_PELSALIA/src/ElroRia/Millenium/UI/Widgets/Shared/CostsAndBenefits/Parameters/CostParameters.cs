/*
 * Wraps one cost item as requirement parameters. The icon, the description format and the
 * fulfilled state are each answered by the inherited requirements system, given the cost item.
 * Monitor and UnMonitor pass their callback to the same system, so the cost is tracked like any
 * other requirement.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.RequirementSystem;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  public sealed class CostParameters : BaseRequirementParameters
  {
    public QuantityItemWod CostWod;
    
    public CostParameters(QuantityItemWod costWod)
    {
      CostWod = costWod;
    }

    public override string Icon
    {
      get { return RequirementSystem.GetIcon(CostWod); }
    }

    public override string DescriptionFormat
    {
      get { return RequirementSystem.GetDescription(CostWod); }
    }

    public override bool IsFulfilled
    {
      get { return RequirementSystem.GetFulfilled(CostWod); }
    }

    public override void Monitor(Action<bool> callback)
    {
      RequirementSystem.MonitorRequirement(CostWod, callback);
    }

    public override void UnMonitor(Action<bool> callback)
    {
      // UnMonitor does nothing when no requirements system is available; Monitor and the getters
      // call it without this check.
      MillenniumRequirementsSystem millenniumRequirementsSystem = RequirementSystem;
      if (millenniumRequirementsSystem == null)
      {
        return;
      }

      millenniumRequirementsSystem.UnMonitorRequirement(CostWod, callback);
    }
  }
}
