/*
 * Gives a screen task widget its hospital texts and actions. The primary label is fixed, and the
 * secondary label is built from the units system's current hospital task. Help requests go to the
 * player's alliance, and confirming the cancel dialog sends a revival cancel event.
 */
using UnityEngine;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Millenium.Alliance;
using PELSALIA.Millennium;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Units;

namespace ElroRia.Millenium.Scripts.Units.Widgets.Hospital
{
  public class HospitalScreenTaskWidget : ScreenTaskWidget
  {
    protected override string SetPrimaryDescription()
    {
      return "Reviving";
    }

    protected override string SetSecondaryDescription()
    {
      UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
      // Reads CurrentHospitalTask with no null check, so a hospital task must be set while the
      // widget shows; a total of 12 gives "12 units".
      return string.Format("{0} units",unitsSystem.CurrentHospitalTask.UnitTotalAmount);
    }

    protected override void OnHelp()
    {
      // The request is keyed by the player's alliance id and the active task's per-type unique id.
      EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(Systems.Get<AllianceSystem>().AllianceId, Model.ActiveTask.UniqueIdPerType));
    }

    protected override void OnConfirmCancelDialog()
    {
      EventsManager.SendEvent<UnitsRevivalCancelEvent>(null);
    }
  }
}
