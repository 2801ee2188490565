using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component contains the information about which local <see cref="MarchListParameters"/> class the component should use.
    /// </summary>
    [Serializable]
    public class MarchListSlotContent : SlotContent, IEditorWidgetPreviewEntryListSlotContent
    {
        /// <summary>
        /// The <see cref="MarchListParameters"/> class that should be used in the <see cref="MarchList"/>.
        /// </summary>
        public MarchListParameters Parameters;
    }
}
