/*
 * Data for one task row: the task plus actions for making it free or skipping it. The
 * parameterless constructor seeds a BuildingTask built from fixed arguments.
 */
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Buildings.Data;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  public class CostsAndBenefitsTaskEntryParameters : CostsAndBenefitsBaseEntryParameters
  {
    public ITask ActiveTask;
    public Action FreeAction;
    public Action SkipAction;
    public CostsAndBenefitsTaskEntryParameters()
    {
      ActiveTask = new BuildingTask(-1, 300017, 500, true);
    }
  }
}
