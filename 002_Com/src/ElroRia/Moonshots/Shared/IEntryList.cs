/*
 * Requires implementers to expose a RectTransform through a get-only EntryContainer property.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IEntryList
    {
        RectTransform EntryContainer { get; }
    }
}
