using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Will read the current selected amount of given combatant for training
    /// </summary>
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Reads the current amount of combatant type selected inside the current train screen.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class ReadCombatantsSelectedOnTrainScreenTask : Action
    {
        #region Inspector definition

        /* Input variables */

        /// <summary>
        /// The wod id of the combatant we are interested in.
        /// </summary>
        public SharedInt InputCombatantWodId;
        
        /// <summary>
        /// The initial amount of combatants that are selected
        /// </summary>
        [Tooltip("Initial amount to take as combatant amount")]
        public SharedLong InitialCombatantAmountSelected;
        
        /// <summary>
        /// Should the action keep running, polling the selected amount on every update
        /// </summary>
        [Tooltip("Should always poll (more efficient than repeating the action)")]
        public bool InputIsPersistent;

        /// <summary>
        /// The amount of the given combatant selected for training.
        /// </summary>
        [Tooltip("Amount of the given combatant type that was selected to train")]
        public SharedLong OutputCombatantAmountSelected;

        #endregion
        
        #region Private variables

        /// <summary>
        /// Holds the latest amount reported by the train screen; it is reset to zero on cleanup and
        /// then seeded from InitialCombatantAmountSelected on start.
        /// </summary>
        private long _lastReadValue;

        #endregion
        
        #region Parent's methods

        public override void OnStart()
        {
            // Cleanup first removes any listener left from an earlier run, so a restart never
            // registers the handler twice.
            CleanUpAction();
            EventsManager.AddListener<CombatantsToTrainSelectedEvent>(OnCombatantsToTrainSelectedEvent);
            // Seeded after the listener is added, so the output reads the initial amount until the
            // screen reports a new selection.
            _lastReadValue = InitialCombatantAmountSelected.Value;
        }

        public override TaskStatus OnUpdate()
        {
            // Writes on every update, so a persistent task keeps mirroring the latest selection; a
            // non persistent one reports once and succeeds.
            OutputCombatantAmountSelected.SetValue(_lastReadValue);
            return InputIsPersistent ? TaskStatus.Running : TaskStatus.Success;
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
            _lastReadValue = 0;
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<CombatantsToTrainSelectedEvent>(OnCombatantsToTrainSelectedEvent);
        }
        
        /// <summary>
        /// Events that arrive as null are ignored and keep the previous value rather than resetting
        /// it.
        /// </summary>
        protected void OnCombatantsToTrainSelectedEvent(CombatantsToTrainSelectedEvent eventData)
        {
            if (eventData != null)
            {
                _lastReadValue = eventData.SelectedCombatantsAmount;
            }
        }
        
        #endregion
    }
}
