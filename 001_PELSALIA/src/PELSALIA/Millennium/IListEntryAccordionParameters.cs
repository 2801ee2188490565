using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Accordion parameters for Accordion list entry widgets.
    /// </summary>
    public interface IListEntryAccordionParameters : IWidgetModel
    {
        /// <summary>
        /// True if the accordion should be open, false to be closed
        /// </summary>
        bool ShowAccordionContent { get; set; }
        
        /// <summary>
        /// Button LocalizationKey to open/close the accordion
        /// </summary>
        LocalizationKey ButtonLocalizationKey { get; set; }
    }
}
