/*
 * Serializable slot content whose Parameters field starts as a new instance rather than null.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ScreenEdgeContainerSlotContent : SlotContent
    {
        public ScreenEdgeContainerParameters Parameters = new ScreenEdgeContainerParameters();
    }
}
