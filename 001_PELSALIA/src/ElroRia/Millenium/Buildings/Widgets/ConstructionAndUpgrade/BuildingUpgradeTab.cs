/*
 * Upgrade variant of the build tab. It targets the next-level building for the slot and compares
 * abilities against the current building. Both ids are queried from BuildingSystem on every access
 * rather than cached.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade
{
    public class BuildingUpgradeTab : BuildingConstructionAndUpgradeTab<BuildingScreenParameters>
    {
        protected override int BuildingId => Systems.Get<BuildingSystem>().GetNextLevelBuildingId(Model.BuildingSlotId);
        protected override int PrevBuildingId => Systems.Get<BuildingSystem>().GetBuildingId(Model.BuildingSlotId);

        protected override void ExecuteInstantAction()
        {
            base.ExecuteInstantAction();
            // An instant upgrade always closes the active screen.
            EventsManager.SendEvent((CloseActiveScreen) null);
        }

        protected override void ExecuteTimedAction()
        {
            base.ExecuteTimedAction();

            // The screen closes only if the model asks for it or the construction time is zero or
            // less; a 0-second build closes it, a 60-second one leaves it open.
            if (Model.TimedActionShouldCloseScreen ||
                Systems.Get<MillenniumBuildingSystem>().GetConstructionTimeSeconds(BuildingId) <= 0)
            {
                EventsManager.SendEvent((CloseActiveScreen) null);
            }
        }
    }
}
