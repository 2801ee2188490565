/*
 * Shared parameters for consumable dialogs: whether the player already holds the item, and the
 * hard-currency price shown when buying it.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceConsumableConfirmationDialogParameters : DialogParameters
    {
        public bool HasConsumable { get; protected set; }
        public int ConsumablePrice { get; protected set; }

        /// <summary>
        /// Secondary is passed on as null. Subclasses forward their flag and price through here.
        /// </summary>
        public AllianceConsumableConfirmationDialogParameters(Action affirmative, Action negative = null, bool hasConsumable = false, int consumablePrice = 0) : base(affirmative, negative, null)
        {
            HasConsumable = hasConsumable;
            ConsumablePrice = consumablePrice;
        }
        
        /// <summary>
        /// With no-op delegates, invoking any action does nothing instead of hitting null. This
        /// form has no item and a zero price.
        /// </summary>
        public AllianceConsumableConfirmationDialogParameters()
        {
            Affirmative = delegate { };
            Secondary = delegate { };
            Negative = delegate { };
            HasConsumable = false;
            ConsumablePrice = 0;
        }
    }
}
