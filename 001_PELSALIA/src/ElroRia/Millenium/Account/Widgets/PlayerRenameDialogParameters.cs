/*
 * Model for the rename dialog: which consumable to use, and whether to buy it.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Account.Widgets
{
    public class PlayerRenameDialogParameters : DialogParameters
    {
        public int ConsumableId;
        public bool BuyAndUse;
    }
}
