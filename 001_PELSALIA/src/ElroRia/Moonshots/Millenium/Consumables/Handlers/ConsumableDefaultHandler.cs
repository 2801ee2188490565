/*
 * Fallback handler for consumables of type None that keeps every base behaviour unchanged.
 */
using ElroRia.Moonshots.Millenium.Consumables.Metadata;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableDefaultHandler : ConsumableHandler
    {
        public override ConsumableType Type
        {
            get { return ConsumableType.None; }
        }
    }
}
