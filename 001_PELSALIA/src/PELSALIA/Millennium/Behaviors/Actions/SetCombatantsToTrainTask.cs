/*
 * Drives the train screen toward a desired combatant count and waits for the screen to confirm it.
 * OnStart creates one reusable request event and subscribes to CombatantsToTrainSetEvent. Each
 * OnUpdate resends the request until the listener flags a fitting reply. The reported amount is
 * then written to OutputCombatantAmountSelected and the task succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Will set the desired combatant amount and will succeed once its value been changed or was set to same value that is being set
    /// </summary>
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Sets the amount of combatant type inside the current training screen.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class SetCombatantsToTrainTask : Action
    {
        #region Inspector variables

        public SharedLong InputDesiredCombatantAmount;
        public SharedLong OutputCombatantAmountSelected;

        #endregion

        #region Private variables
        
        /// <summary>
        /// A single instance that is refilled through Set on every resend.
        /// </summary>
        private SetCombatantsToTrainEvent _setCombatantsToTrainEvent;
        /// <summary>
        /// The latest amount reported by the screen, which is copied to the output on success.
        /// </summary>
        private long _actualAmountSelected;
        private bool _hasValueBeenChanged;

        #endregion

        #region Parent's methods

        public override void OnStart()
        {
            // Clears any listener and state left from an earlier run before subscribing again.
            CleanUpAction();
            _setCombatantsToTrainEvent = new SetCombatantsToTrainEvent();
            EventsManager.AddListener<CombatantsToTrainSetEvent>(OnCombatantsToTrainSetEvent);
        }

        private void OnCombatantsToTrainSetEvent(CombatantsToTrainSetEvent eventData)
        {
            long desiredAmount = eventData.SelectedCombatantsAmount;
            // A reply at or below the desired amount counts as done. For example, with a desired
            // amount of 10, a reply of 8 completes the task and outputs 8. A reply of 12 does not,
            // and the request keeps being resent.
            if (desiredAmount <= InputDesiredCombatantAmount.Value)
            {
                _hasValueBeenChanged = true;
            }
            // Recorded even when the reply does not complete the task.
            _actualAmountSelected = desiredAmount;
        }

        public override TaskStatus OnUpdate()
        {
            if (_hasValueBeenChanged)
            {
                OutputCombatantAmountSelected.SetValue(_actualAmountSelected);
                // Unsubscribes and resets state right after the output is written.
                CleanUpAction();
                return TaskStatus.Success;
            }
            // Sent on every update while waiting, not just once.
            EventsManager.SendEvent(_setCombatantsToTrainEvent.Set(InputDesiredCombatantAmount.Value));
            return TaskStatus.Running;
        }
        
        public override void OnBehaviorComplete()
        {
            CleanUpAction();
        }
        
        public override void OnReset()
        {
            CleanUpAction();
        }
        
        #endregion

        #region Private helpers
        
        private void CleanUpAction()
        {
            RemoveListeners();
            _actualAmountSelected = 0;
            _hasValueBeenChanged = false;
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<CombatantsToTrainSetEvent>(OnCombatantsToTrainSetEvent);
        }
        
        #endregion
    }
}
