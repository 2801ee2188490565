using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component contains the information about which local <see cref="MarchEntryParameters"/> class the component should use.
    /// </summary>
    [Serializable]
    public class MarchEntrySlotContent : SlotContent
    {
        /// <summary>
        /// The <see cref="MarchEntryParameters"/> class that should be used in the <see cref="MarchList"/>.
        /// </summary>
        public MarchEntryParameters Parameters;
    }
}
