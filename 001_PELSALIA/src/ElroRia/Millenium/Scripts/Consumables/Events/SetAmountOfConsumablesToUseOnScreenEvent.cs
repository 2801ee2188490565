using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Consumables.Events
{
    public class SetAmountOfConsumablesToUseOnScreenEvent : GameEvent
    {
        public int AmountOfConsumable { get; private set;}

        /// <summary>
        /// Sent when the player's max amount of a consumable to use is set
        /// Consider this the new max
        /// </summary>
        /// <param name="amountOfConsumableToSet">amount of the consumable to use</param>
        public SetAmountOfConsumablesToUseOnScreenEvent Set(int amountOfConsumableToSet)
        {
            // Listeners should treat this value as the new maximum the screen may offer.
            AmountOfConsumable = amountOfConsumableToSet;
            return this;
        }
    }


}
