/*
 * Construction variant of the build tab. The target building is read once from the model's
 * BuildingId and cached in _buildingId until Dispose resets it. After either build action sends
 * its event, the tab also closes the building list screen and then the active screen.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade
{
    using UnityEngine;
    
    public class BuildingConstructionTab : BuildingConstructionAndUpgradeTab<BuildingConstructionScreenParameters>
    {
        [SerializeField]
        private AssetReference _buildingListScreen;

        protected override int BuildingId
        {
            get
            {
                // Taken from the model only once.
                if (_buildingId == -1)
                {
                    _buildingId = Model.BuildingId;
                }
                return _buildingId;
            }
        }

        protected override void ExecuteInstantAction()
        {
            base.ExecuteInstantAction();
            
            EventsManager.SendEvent(new CloseScreen().Set(_buildingListScreen.AssetName));
            // The cast gives SendEvent the CloseActiveScreen type while passing no instance.
            EventsManager.SendEvent((CloseActiveScreen) null);
        }

        protected override void ExecuteTimedAction()
        {
            base.ExecuteTimedAction();

            // Same closing order as the instant action: the list screen first, then the active
            // screen.
            EventsManager.SendEvent(new CloseScreen().Set(_buildingListScreen.AssetName));
            EventsManager.SendEvent((CloseActiveScreen) null);
        }
    }
}
