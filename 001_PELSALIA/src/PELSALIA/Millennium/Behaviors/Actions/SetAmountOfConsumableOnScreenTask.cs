/*
 * Asks the current screen to select a given number of consumables, sending one request per run,
 * and then succeeds at once. No reply is awaited, so later tasks cannot tell whether the screen
 * accepted the value.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.Consumables.Events;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Consumables")]
    [TaskDescription("Requests the screen to select the given amount of consumables, does not verify the value nor if it was received.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
    public class SetAmountOfConsumableOnScreenTask : Action
    {
        #region Inspector variables
        
        public SharedInt InputAmountOfConsumableToSet;
        
        #endregion
        
        #region Parent's methods

        public override TaskStatus OnUpdate()
        {
            // A new event object is built on each run.
            EventsManager.SendEvent(
                new SetAmountOfConsumablesToUseOnScreenEvent().
                    Set(InputAmountOfConsumableToSet.Value));
            return TaskStatus.Success;
        }
        
        #endregion
    }
}
