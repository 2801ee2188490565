/*
 * Game event carrying a combatant count; Set stores the amount and returns the same instance, so
 * creating and sending the event can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events {

    public class CombatantsToTrainSelectedEvent : GameEvent {

        public long SelectedCombatantsAmount { get; private set; }
        
        public CombatantsToTrainSelectedEvent Set(long selectedCombatantsAmount) {
            SelectedCombatantsAmount = selectedCombatantsAmount;
            return this;
        }
    }
}
