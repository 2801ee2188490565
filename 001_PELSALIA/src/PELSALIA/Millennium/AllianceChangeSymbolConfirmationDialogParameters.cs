/*
 * Parameters for the change-symbol dialog, adding the requested symbol id to the consumable flag
 * and price.
 */
using System;

namespace PELSALIA.Millennium
{
    public class AllianceChangeSymbolConfirmationDialogParameters : AllianceConsumableConfirmationDialogParameters
    {
        public int NewSymbolId { get; private set; }
        
        /// <summary>
        /// If hasConsumable is false, the affirmative button becomes a buy button showing
        /// consumablePrice inline.
        /// </summary>
        public AllianceChangeSymbolConfirmationDialogParameters(int newSymbolId, Action affirmative, Action negative = null, bool hasConsumable = false, int consumablePrice = 0) : base(affirmative, negative, hasConsumable, consumablePrice)
        {
            HasConsumable = hasConsumable;
            ConsumablePrice = consumablePrice;
            NewSymbolId = newSymbolId;
        }
        
        /// <summary>
        /// The parameterless form has no-op actions, no consumable, a zero price and symbol 0.
        /// </summary>
        public AllianceChangeSymbolConfirmationDialogParameters()
        {
            Affirmative = delegate { };
            Secondary = delegate { };
            Negative = delegate { };
            HasConsumable = false;
            ConsumablePrice = 0;
            NewSymbolId = 0;
        }
    }
}
