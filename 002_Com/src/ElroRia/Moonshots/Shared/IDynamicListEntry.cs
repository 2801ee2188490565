/*
 * List entry exposing its RectTransform for layout within a dynamic list.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IDynamicListEntry
    {
        RectTransform Rect { get; }
    }
}
