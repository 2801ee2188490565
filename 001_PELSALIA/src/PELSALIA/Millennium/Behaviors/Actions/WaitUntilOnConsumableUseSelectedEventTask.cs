/*
 * Task that waits for a consumable use selection and reports the selected consumable's wod id
 * through a shared int. Every OnConsumableUseSelected event is accepted, and the action type only
 * decides whether the id or zero is written.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Consumables.Events;
using ElroRia.Millenium.Consumables.Widgets;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed when game state changes to the expected type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOnConsumableUseSelectedEventTask : WaitUntilEventTask
    {
        [Tooltip("When action type does not match, it counts as a deselection")]
        public ConsumableEntry.ActionType InputExpectedActionType;

        [SharedRequired]
        public SharedInt OutputSelectedItemWodId;

        protected override Type GetGameEventToListen() => typeof(OnConsumableUseSelected);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (!(gameEvent is OnConsumableUseSelected useEvent))
            {
                return ReactToEventType.IgnoreEvent;
            }

            // Zero stands for deselection. If the event's action type differs from
            // InputExpectedActionType, the output becomes 0 while the task still accepts.
            int selectedItemWodId = 0;
            if (InputExpectedActionType == useEvent.ActionType)
            {
                selectedItemWodId = useEvent.ConsumableWodId;
            }

            // Written on every accepted event, so any earlier selection stored in the variable is
            // overwritten.
            OutputSelectedItemWodId.SetValue(selectedItemWodId);
            
            return ReactToEventType.AcceptEvent;
        }
    }
}
