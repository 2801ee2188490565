using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Research.UI.Widgets
{
    /// <summary>
    /// Slot content that wraps <see cref="ResearchDetailsHeaderParameters"/> parameters.
    /// </summary>
    [Serializable]
    public class ResearchDetailsSlotContent : SlotContent
    {
        /// <summary>
        /// Header parameters serialized with this slot.
        /// </summary>
        public ResearchDetailsHeaderParameters Parameters;
    }
}
