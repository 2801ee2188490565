/*
 * Holds the text for up to three table cells. Set fills all three at once and returns the same
 * instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class InformationDialogTableEntryParameters : WidgetParameters
    {
        public string FirstCell { get; private set; }


        public string SecondCell { get; private set; }


        public string ThirdCell { get; private set; }

        /// <summary>
        /// Calling Set again overwrites every cell, so an omitted second or third cell becomes null
        /// rather than keeping its old text.
        /// </summary>
        public InformationDialogTableEntryParameters Set(string firstCell, string secondCell = null, string thirdCell = null)
        {
            FirstCell = firstCell;
            SecondCell = secondCell;
            ThirdCell = thirdCell;
            return this;
        }
    }
}
