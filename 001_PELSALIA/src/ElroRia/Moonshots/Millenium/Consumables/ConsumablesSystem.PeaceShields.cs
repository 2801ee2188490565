using ElroRia.Moonshots.Millenium.Consumables.Handlers;

namespace ElroRia.Moonshots.Millenium.Consumables
{
    public sealed partial class ConsumablesSystem
    {
        /// <summary>
        /// The base peace shield's handler, which tells whether a shield is running.
        /// </summary>
        public ConsumablePeaceShieldHandler PeaceShields => GetHandler<ConsumablePeaceShieldHandler>();
    }
}
