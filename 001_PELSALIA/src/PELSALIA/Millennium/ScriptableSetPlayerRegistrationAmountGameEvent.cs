/*
 * UI hook that parses a text field into the registration amount carried by the scriptable game
 * event.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;

namespace PELSALIA.Millennium {   
    public class ScriptableSetPlayerRegistrationAmountGameEvent : ScriptableGameEventT<SetPlayerRegististrationAmountEvent> 
    {
        public void SetPlayerRegistrationAmount(Text amount)
        {
            // When parsing fails, int.TryParse writes 0 into PlayerRegisterAmount rather than
            // leaving the old value.
            int.TryParse(amount.text, out GameEvent.PlayerRegisterAmount);
        }
    }
}
