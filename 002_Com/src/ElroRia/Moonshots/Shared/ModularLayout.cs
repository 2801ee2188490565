/*
 * Finds the layout's Slot components and acts on them by id. The slot array is gathered once from
 * the whole hierarchy, inactive children included, and then cached, so slots added or removed
 * afterwards are not seen. Lookups scan it in order, so with duplicate ids the first found wins;
 * an unknown id gives null, and the enable methods then do nothing.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The layout of a widget: a hierarchy holding the named slots its contents are spawned in.
    /// </summary>
    public class ModularLayout : MonoBehaviour
    {
        private Slot[] _slots;

        public Slot[] Slots
        {
            get
            {
                if (_slots == null)
                {
                    _slots = GetComponentsInChildren<Slot>(true);
                }
                return _slots;
            }
        }

        public Slot GetSlot(string slotId)
        {
            foreach (var slot in Slots)
            {
                if (slot.Id == slotId)
                {
                    return slot;
                }
            }
            return null;
        }

        public Slot GetSlot(SlotContent slotContent)
        {
            return GetSlot(slotContent.SlotId);
        }

        public T GetComponentInSlot<T>(string slotId)
        {
            var slot = GetSlot(slotId);
            // A missing slot gives default(T), which is null for reference types; inactive
            // children of the slot are searched too.
            return slot != null ? slot.GetComponentInChildren<T>(true) : default(T);
        }

        public void EnableSlot(SlotContent slotContent)
        {
            SetSlotEnable(slotContent, true);
        }

        public void DisableSlot(SlotContent slotContent)
        {
            SetSlotEnable(slotContent, false);
        }

        public void SetSlotEnable(SlotContent slotContent, bool enable)
        {
            var slot = GetSlot(slotContent);
            if (slot != null)
            {
                // Toggles the slot's own GameObject, hiding or showing all content spawned under
                // it.
                slot.gameObject.SetActive(enable);
            }
        }
    }
}
