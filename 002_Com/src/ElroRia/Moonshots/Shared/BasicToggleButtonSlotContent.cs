/*
 * Slot content that carries one toggle button's parameters, created with an empty default
 * instance.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class BasicToggleButtonSlotContent : SlotContent
    {
        public BasicToggleButtonParameters Parameters = new BasicToggleButtonParameters();
    }
}
