/*
 * Selectable list entry told of index and selection changes; raises Selected with an IListEntry.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IListEntry
    {
        void OnIndexChanged(int index);
        void OnSelectedChanged(bool state);

        event Action<IListEntry> Selected;
    }
}
