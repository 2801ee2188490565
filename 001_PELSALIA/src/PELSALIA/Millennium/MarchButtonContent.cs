/*
 * Serializable slot content carrying march button parameters, which add a march button type to the
 * default button parameters.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MarchButtonSlotContent : SlotContent
    {
        public MarchButtonParameters Parameters;
    }

    [Serializable]
    public class MarchButtonParameters : DefaultButtonParameters
    {
        public MarchButtonType MarchButtonType;
    }
}
