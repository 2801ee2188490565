/*
 * Slot content that carries ProgressButtonParameters, created up front so the slot always has
 * parameters.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class ProgressButtonSlotContent : ButtonSlotContentBase
    {
        public ProgressButtonParameters Parameters = new ProgressButtonParameters();
    }
}
