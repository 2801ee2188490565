using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events {

    /// <summary>
    /// Use this event to notify all interested parties of the final number of combatants set for training.
    /// </summary>
    public class CombatantsToTrainSetEvent : GameEvent {

        /// <summary>
        /// Final amount chosen for training.
        /// </summary>
        public long SelectedCombatantsAmount { get; private set; }
        
        public CombatantsToTrainSetEvent Set(long selectedCombatantsAmount) {
            SelectedCombatantsAmount = selectedCombatantsAmount;
            return this;
        }
    }
}
