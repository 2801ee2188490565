/*
 * Asks the city view to focus a free slot for a building characteristic, and records which slot
 * was focused. SelectBaseSlotTask drives the send-and-wait flow. This class only builds the
 * request from the characteristic wod and copies the focused slot's wod id when the success event
 * arrives.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Searches for suitable slot for a given building characteristic. Will output the slot if found")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class SelectAvailableSlotTask : SelectBaseSlotTask
    {
        #region Inspector variables

        public SharedInt InputBuildingCharacteristicWodId;
        public SharedInt OutputSlotWodId;

        #endregion
        
        #region Private variables

        private BuildingSystem _buildingSystem;
        
        #endregion
        
        #region Unity API
        
        public override void OnAwake()
        {
            // Cached once when the task wakes, before any OnStart or OnUpdate call.
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        #endregion

        #region Parent's methods
        
        protected override FocusCitySlotEvent GetFocusCitySlotEvent()
        {
            int characteristicWodId = InputBuildingCharacteristicWodId.Value;
            // An unknown characteristic id yields null here.
            IBuildingCharacteristicWod buildingWod = _buildingSystem.GetCharacteristicWod_System(characteristicWodId);
            // Returning null makes the base task fail at once, without sending any event.
            return buildingWod != null ? 
                new FocusCitySlotEvent().AvailableSlotForBuilding(buildingWod) : 
                null;
        }

        protected override void OnCitySlotFocusedEvent(CitySlotFocusedEvent eventData)
        {
            // The base calls this before it writes the slot transform and marks success.
            OutputSlotWodId.SetValue(eventData.BaseSlotWodIdFocused);
        }

        #endregion
    }
}
