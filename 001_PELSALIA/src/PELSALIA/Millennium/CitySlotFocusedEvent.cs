/*
 * Event reporting the focused base slot's id together with the Transform of its view. Set fills
 * both and returns the same instance.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class CitySlotFocusedEvent : GameEvent
    {
        public int BaseSlotWodIdFocused { get; private set; }
        public Transform BaseSlotViewTransform { get; private set; }

        public CitySlotFocusedEvent Set(int baseSlotWodId, Transform selectedSlotTransform)
        {
            BaseSlotWodIdFocused = baseSlotWodId;
            BaseSlotViewTransform = selectedSlotTransform;
            return this;
        }
    }
}
