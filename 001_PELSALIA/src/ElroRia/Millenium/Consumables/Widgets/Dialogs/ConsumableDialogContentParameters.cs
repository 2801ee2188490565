/*
 * Holds the consumable id, owned count and cost that ConsumableDialogContent reads. Set assigns
 * all three and returns the same instance, so it can be chained after construction.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
    public class ConsumableDialogContentParameters : WidgetParameters
    {
        public int ConsumableId { get; protected set; }

        public int OwnedAmount { get; protected set; }

        public int Cost { get; protected set; }

        public ConsumableDialogContentParameters Set(int consumableId, int ownedAmount, int cost)
        {
            this.ConsumableId = consumableId;
            this.OwnedAmount = ownedAmount;
            this.Cost = cost;
            return this;
        }
    }
}
