/*
 * Starts its assistance when the player opens a screen for a building whose characteristic id
 * matches the configured WOD id. Two events can match: opening the screen of a building already
 * placed in a slot, and opening any screen whose parameters are construction parameters. In both
 * cases the building id is resolved to its definition through the building system, which is looked
 * up lazily on first use.
 */
using System;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
    public class BuildingAssistanceTrigger : AssistanceTrigger
    {
        [SerializeField, Tooltip("BuildingCharacteristicWodId that is opened to enable this trigger")]
        private WodIdAsset _buildingCharacteristicWodId;

        private BuildingSystem _buildingSystem;

        /// <summary>
        /// The system is looked up on first use and cached. The lookup is repeated while it is
        /// still null.
        /// </summary>
        private BuildingSystem BuildingSystem
        {
            get
            {
                if (_buildingSystem == null)
                {
                    _buildingSystem = Systems.Get<BuildingSystem>();
                }

                return _buildingSystem;
            }
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<OpenBuildingScreenEvent>(OnOpenBuildingScreenEvent)
                .Add<OpenScreen>(OnOpenScreenEvent);
        }

        protected override void RemoveListeners()
        {
            // Removes both subscriptions added in AddListeners.
            this.Listeners().RemoveAll();
        }

        private void OnOpenBuildingScreenEvent(OpenBuildingScreenEvent eventData)
        {
            IBuilding building;
            // A slot id that is not in BuildingsSlots is ignored.
            if (BuildingSystem.BuildingsSlots.TryGetValue(eventData.BuildingSlotId, out building))
            {
                // A building whose definition cannot be found does not fire the trigger.
                IBuildingWod buildingWod = BuildingSystem.GetBuildingWod(building.BuildingId);
                if (buildingWod != null)
                {
                    if (buildingWod.CharacteristicId == _buildingCharacteristicWodId.Id)
                    {
                        OpenContainerAndWaitForDeath();
                    }
                }
            }
        }

        private void OnOpenScreenEvent(OpenScreen eventData)
        {
            // Parameters of any other type cast to null, so unrelated screens are ignored.
            var buildingConstructionScreenParameters = eventData.Parameters as BuildingConstructionScreenParameters;
            if (buildingConstructionScreenParameters != null)
            {
                IBuildingWod buildingWod = BuildingSystem.GetBuildingWod(buildingConstructionScreenParameters.BuildingId);
                if (buildingWod != null)
                {
                    if (buildingWod.CharacteristicId == _buildingCharacteristicWodId.Id)
                    {
                        OpenContainerAndWaitForDeath();
                    }    
                }
            }
        }
    }
}
