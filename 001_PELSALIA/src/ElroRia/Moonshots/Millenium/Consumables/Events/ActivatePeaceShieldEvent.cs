using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Events
{
    /// <summary>
    /// Event to activate peace shield consumable on the player's account.
    /// </summary>
    public class ActivatePeaceShieldEvent : GameEvent
    {
        /// <summary>
        /// Wod id of the peace shield consumable which is used on the client.
        /// </summary>
        public int ConsumableWodId { get; private set; }

        /// <summary>
        /// Sets values which the event should have.
        /// </summary>
        /// <param name="consumableWodId">WOD id of the peace shield consumable to be activated.</param>
        public ActivatePeaceShieldEvent Set(int consumableWodId)
        {
            // Only one shield item is carried per event, unlike the dictionary used for batch
            // activation.
            ConsumableWodId = consumableWodId;

            return this;
        }
    }
}
