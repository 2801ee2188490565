/*
 * Game event carrying how many combatants were selected to train, as a long. Set stores the amount
 * and returns the same instance, so creation and filling can be chained in one expression.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events
{
    public class SetCombatantsToTrainEvent : GameEvent
    {
        public SetCombatantsToTrainEvent()
        {
        }
        
        public long SelectedCombatantsAmount { get; private set; }

        public SetCombatantsToTrainEvent Set(long selectedCombatantsAmount)
        {
            SelectedCombatantsAmount = selectedCombatantsAmount;
            return this;
        }
    }
}
