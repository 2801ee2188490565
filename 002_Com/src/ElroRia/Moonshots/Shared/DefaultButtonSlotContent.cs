/*
 * Slot content that carries DefaultButtonParameters, created empty by default.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DefaultButtonSlotContent : ButtonSlotContentBase
    {
        public DefaultButtonParameters Parameters = new DefaultButtonParameters();
    }
}
