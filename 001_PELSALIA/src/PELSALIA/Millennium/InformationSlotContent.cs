/*
 * Serializable slot that holds InformationWidgetParameters. Parameters is created inline, so it is
 * not null when the language screen passes it to SpawnContentInLayout.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Slot Wrapper for MessageWidget
    /// </summary>
    [System.Serializable]
    public class InformationSlotContent: SlotContent
    {
        #region Public Fields
        public InformationWidgetParameters Parameters = new InformationWidgetParameters();
        #endregion
    }
}
