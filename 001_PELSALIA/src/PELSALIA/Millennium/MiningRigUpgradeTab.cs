/*
 * An upgrade tab that sends both instant and timed upgrades through the buff system's newbie
 * expiration warning dialog for this building. The base action is passed in as the dialog's
 * callback, and cancelling refreshes the action buttons.
 */
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MiningRigUpgradeTab : ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade.BuildingUpgradeTab
    {
        protected override void ExecuteInstantAction()
        {
            Systems.Get<MillenniumBuffsSystem>().ShowNewbieExpirationWarningDialog(BuildingId, () => base.ExecuteInstantAction(), OnCancel);
        }

        protected override void ExecuteTimedAction()
        {
            Systems.Get<MillenniumBuffsSystem>().ShowNewbieExpirationWarningDialog(BuildingId, () => base.ExecuteTimedAction(), OnCancel);
        }

        private void OnCancel()
        {
            UpdateActionButtons();
        }
    }
}
