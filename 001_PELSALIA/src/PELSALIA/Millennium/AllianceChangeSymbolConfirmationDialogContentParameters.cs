/*
 * Carries the symbol id that the change-symbol content shows as the new symbol.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceChangeSymbolConfirmationDialogContentParameters : WidgetParameters
    {
        public int NewSymbolId { get; private set; }
        
        public AllianceChangeSymbolConfirmationDialogContentParameters(int newSymbolId)
        {
            NewSymbolId = newSymbolId;
        }

        /// <summary>
        /// The parameterless form passes id 0 to the sprite lookup.
        /// </summary>
        public AllianceChangeSymbolConfirmationDialogContentParameters()
        {
            NewSymbolId = 0;
        }
    }
}
