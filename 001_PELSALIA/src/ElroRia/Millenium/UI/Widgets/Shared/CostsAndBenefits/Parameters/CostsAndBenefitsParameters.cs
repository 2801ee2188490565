/*
 * Serializable data a costs-and-benefits widget is built from: item lists grouped by role, the
 * target and queue task type they belong to, and a callback for status updates.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  [Serializable]
  public class CostsAndBenefitsParameters : WidgetParameters
  {
    public int TargetId;
    public List<IQuantityItemWod> Costs;
    public List<IActualRequirementWod> Requirements;
    public List<IQuantityItemWod> Rewards;
    public List<IQuantityItemWod> Abilities;
    public string QueueTaskType;
    public Action StatusUpdatedCallback;
  }
}
