/*
 * Task that accepts an open-building-screen event only when the pressed main-base slot has the
 * same slot type as the building characteristic named by the input wod id. It looks up the
 * characteristic through BuildingSystem. It then scans the main base slot list from
 * MillenniumBuildingSystem's config for the slot whose id equals the event's BuildingSlotId.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed if any slot of the same type where the building would fit is pressed")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenBuildingScreenEventTask : WaitUntilEventTask
    {
        public SharedInt InputBuildingCharacteristicWodId;

        protected override Type GetGameEventToListen() => typeof(OpenBuildingScreenEvent);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            var buildingSystem = Systems.Get<BuildingSystem>();
            int buildCharacteristicWodId = InputBuildingCharacteristicWodId.Value;
            // This lookup runs before the event type is checked. A null result means the input id
            // resolves to no characteristic, and the event is rejected.
            var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildCharacteristicWodId);
            
            if (buildingCharacteristicWod != null && gameEvent is OpenBuildingScreenEvent buildingEvent)
            {
                var millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
                BuildingsMetadata buildingsMetadata = millenniumBuildingSystem.Config;
                // Linear scan in which the first slot with a matching id settles the outcome.
                for (int i = 0; i < buildingsMetadata.MainBaseSlots.Length; i++)
                {
                    BuildingSlotWod buildingSlotWod = buildingsMetadata.MainBaseSlots[i];
                    if (buildingSlotWod != null && buildingSlotWod.Id == buildingEvent.BuildingSlotId)
                    {
                        // Slot types are compared as strings that ignore case, so a slot type that
                        // differs only in letter case still matches.
                        if (buildingSlotWod.SlotType.Equals(buildingCharacteristicWod.SlotType, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return ReactToEventType.AcceptEvent;
                        }

                        // The slot was found but its type differs, so scanning stops and control
                        // falls through to RejectEvent.
                        break;
                    }
                }
            }

            // Also reached when no slot in MainBaseSlots has the event's id, or when the event is
            // of another type.
            return ReactToEventType.RejectEvent;
        }
    }
}
