/*
 * Gets scroll data for an entry ID, then converts that data into a normalized scroll for a
 * viewport.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IScrollableEntryList
    {
        EntryScrollData GetEntryScrollData(int entryId);

        float GetNormalizedScroll(EntryScrollData scrollData, RectTransform viewPort);
    }
}
