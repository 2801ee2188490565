/*
 * Task that accepts an open-building-screen event only when the building already standing in the
 * pressed slot has the characteristic given by the input wod id. It resolves the slot through
 * BuildingSystem.BuildingsSlots and looks up that building's wod. It then reports the building wod
 * id and the slot index through two shared ints.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Buildings.Events;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed only when a building of the same type is pressed")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenBuildingTypeScreenEventTask : WaitUntilEventTask
    {
        public SharedInt InputBuildingCharacteristicWodId;

        [Tooltip("WodId of the building that was selected by the player")]
        public SharedInt OutputBuildingLevelWodId;
        [Tooltip("WodId of the slot that was selected by the player")]
        public SharedInt OutputSlotWodId;

        protected override Type GetGameEventToListen() => typeof(OpenBuildingScreenEvent);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            var buildingSystem = Systems.Get<BuildingSystem>();
            int buildCharacteristicWodId = InputBuildingCharacteristicWodId.Value;
            var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildCharacteristicWodId);
            // A null characteristic for the input id rejects every event before any slot is read.
            if (buildingCharacteristicWod != null && gameEvent is OpenBuildingScreenEvent buildingEvent)
            {
                // The event's BuildingSlotId is used directly as an index into BuildingsSlots, and
                // the same value is what gets written to OutputSlotWodId.
                int buildingSlotIndex = buildingEvent.BuildingSlotId;
                var buildingAtSlot = buildingSystem.BuildingsSlots[buildingSlotIndex];
                
                var buildingWod = buildingSystem.GetBuildingWod(buildingAtSlot.BuildingId);
                // A slot whose BuildingId resolves to no building wod is rejected without touching
                // either output.
                if (buildingWod != null)
                {
                    // Both outputs are written before the characteristic comparison, so they
                    // describe the pressed building even when the result is RejectEvent.
                    OutputBuildingLevelWodId.SetValue(buildingWod.Id);
                    OutputSlotWodId.SetValue(buildingSlotIndex);
                    // The comparison is by characteristic, so different building wods that share
                    // the input characteristic all pass.
                    return buildingWod.CharacteristicId == InputBuildingCharacteristicWodId.Value
                        ? ReactToEventType.AcceptEvent
                        : ReactToEventType.RejectEvent;
                }
            }

            return ReactToEventType.RejectEvent;
        }
    }
}
