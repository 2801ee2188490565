/*
 * Serializable model types for entry lists and grids, each paired with a slot content type that
 * carries it. The base parameters are extended with extra prefabs or grid layout settings.
 */
using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class CategoryEntryListParameters : EntryListParameters
    {
        public Widget CategoryItemPrefab;
    }

    [Serializable]
    public class CategoryEntryListSlotContent : SlotContent
    {
        public CategoryEntryListParameters Parameters;
    }

    [Serializable]
    public class EntryGridParameters : EntryListParameters
    {
        public int Columns;
        public UnityEngine.Vector2 CellSize;
        public UnityEngine.TextAnchor ChildAlignment;
        public UnityEngine.Vector2 Spacing;
    }

    [Serializable]
    public class EntryGridSlotContent : SlotContent
    {
        public EntryGridParameters Parameters;
    }

    [Serializable]
    public class EntryListParameters : WidgetParameters
    {
        /// <summary>
        /// Per-index prefab overrides; indexes past its end fall back to EntryPrefab.
        /// </summary>
        public List<Widget> EntryPrefabs = new List<Widget>();
        public Widget EntryPrefab;
        public List<object> EntriesParameters = new List<object>();
        /// <summary>
        /// Optional ids parallel to EntriesParameters; a missing or zero id is not tracked.
        /// </summary>
        public List<int> EntriesIds = new List<int>();
        /// <summary>
        /// Applied on initialization; -1 selects nothing.
        /// </summary>
        public int SelectedIndex = -1;
        public int ScrollToIndex = -1;
        /// <summary>
        /// Invoked with no argument each time a non-null entry is selected.
        /// </summary>
        public Action OnItemSelected;
    }

    [Serializable]
    public class EntryListSlotContent : SlotContent
    {
        public EntryListParameters Parameters;
    }

    [Serializable]
    public class EntryListWithGridEntrySlotContent : SlotContent
    {
        public EntryListWithGridEntryParameters Parameters;
    }

    [Serializable]
    public class EntryListWithGridEntryParameters : EntryListParameters
    {
        public Widget GridEntryPrefab;
    }
}
