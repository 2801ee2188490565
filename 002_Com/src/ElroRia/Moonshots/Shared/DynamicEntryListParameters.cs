/*
 * Sizes and callback for DynamicEntryList: row pitch is MinItemSize.y + Padding.y, and Padding.x
 * indents each row.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DynamicEntryListParameters : EntryListParameters
    {
        public Vector2 MinItemSize;
        public Vector2 Padding;
        public Vector2 ViewportSize;
        public Action<object> OnSelectItemAction;
    }
}
