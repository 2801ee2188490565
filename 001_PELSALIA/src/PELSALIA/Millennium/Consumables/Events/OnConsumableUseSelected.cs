/*
 * Event reporting the consumable a player picked and the action chosen for it. SetNoConsumable
 * marks the case where nothing was picked by using id zero with the Buy action.
 */
using ElroRia.Millenium.Consumables.Widgets;

namespace PELSALIA.Millennium.Consumables.Events
{
    public class OnConsumableUseSelected : ElroRia.Moonshots.Shared.GameEvent
    {
        private const int NO_CONSUMABLE_WOD_ID = 0;

        #region Properties
        public int ConsumableWodId { get; private set; }

        public ConsumableEntry.ActionType ActionType { get; private set; }
        #endregion

        public OnConsumableUseSelected SetNoConsumable()
        {
            return Set(NO_CONSUMABLE_WOD_ID, ConsumableEntry.ActionType.Buy);
        }

        public OnConsumableUseSelected Set(int itemWodId, ConsumableEntry.ActionType actionType)
        {
            ConsumableWodId = itemWodId;
            ActionType = actionType;
            return this;
        }
    }
}
