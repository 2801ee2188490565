/*
 * Generic list widget that turns a list of parameter objects into entry widgets spawned under
 * Container. On each data change it reuses existing entries from the front while their type
 * matches the prefab for that index, disposes the rest, and spawns what is missing, asynchronously
 * and in order. It tracks entries by position and by optional id, and routes each entry's Selected
 * event into a single-selection pass over all entries. It can also locate an entry, even inside
 * nested lists, to compute a scroll position for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class EntryList : EntryListBase<EntryListParameters>{}

    public class EntryListBase<T> : Widget<T>, IScrollableEntryList where T : EntryListParameters, new()
    {
        [SerializeField] public RectTransform Container;
        
        /// <summary>
        /// When set, Dispose also resets the container's spacing to zero.
        /// </summary>
        [SerializeField] public bool _resetSpacingOnDispose = true;

        /// <summary>
        /// LayoutGroup on this object, cached by SetBottomPadding; Dispose resets its bottom
        /// padding only when it was cached.
        /// </summary>
        private LayoutGroup _layoutGroup;
        private VerticalLayoutGroup _entryContainerLayoutGroup;
        
        protected List<Widget> Entries = new List<Widget>();
        /// <summary>
        /// Transforms in the order entries registered in OnEntryInitialized; GetEntryScrollData
        /// reads them with indexes from EntriesIdsToIndex.
        /// </summary>
        protected List<RectTransform> EntriesTransforms = new List<RectTransform>();
        /// <summary>
        /// Maps positive entry ids to their index in Entries; an id of 0 means no id.
        /// </summary>
        protected Dictionary<int, int> EntriesIdsToIndex = new Dictionary<int, int>();
        private int _initializations;

        protected VerticalLayoutGroup EntryContainerLayoutGroup
        {           
            // Looked up lazily on Container, which must carry a VerticalLayoutGroup for SetSpacing
            // and SetContainerPadding.
            get { return _entryContainerLayoutGroup != null ? _entryContainerLayoutGroup : _entryContainerLayoutGroup = Container.GetComponent<VerticalLayoutGroup>(); }
        }

        protected override IPromise InitializeData()
        {
            Container.anchoredPosition = new Vector2(Container.anchoredPosition.x, 0.0f);
            return InitializeEntries();
        }

        protected override IPromise OnDataChanged()
        {
            return InitializeEntries();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Applies the model's initial selection once entries exist; Select ignores
            // out-of-range indexes.
            if (Model.SelectedIndex != -1)
            {
                Select(Model.SelectedIndex);
            }
        }

        public override void Dispose()
        {
            // Unselects every entry first; a null selection does not invoke OnItemSelected.
            EntryOnSelected(null);
            DisposeEntries();

            // The layout groups are reset only if they were cached earlier, through the padding
            // and spacing setters or the property.
            if (_layoutGroup)
            {
                SetBottomPadding(0);
                _layoutGroup = null;
            }

            if (_entryContainerLayoutGroup)
            {
                if (_resetSpacingOnDispose)
                {
                    SetSpacing(0.0f);
                }
                SetContainerPadding(new RectOffset());
                _entryContainerLayoutGroup = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Example: with 5 entries and 7 new parameters of the same prefab type, entries 0 to 4 are
        /// updated and 5 and 6 are spawned. If entry 2's type differs from its prefab, 0 and 1 are
        /// updated, 2 to 4 are disposed, and 2 to 6 are spawned.
        /// </summary>
        protected virtual IPromise InitializeEntries()
        {
            _initializations++;
            // The lookup tables are rebuilt from scratch, because reused entries register again
            // below.
            EntriesTransforms.Clear();
            EntriesIdsToIndex.Clear();
            
            int entriesUpdated;

            for (entriesUpdated = 0; entriesUpdated < Entries.Count; entriesUpdated++)
            {
                int i = entriesUpdated;
                Widget widget = Entries[i];
                Widget entryPrefab = GetPrefab(i);
                Type entryType = entryPrefab != null ? entryPrefab.GetType() : null;

                // Stops at the first entry that has no prefab, a different type, or no parameters
                // left; everything from there on is disposed.
                if (entryType != null && widget.GetType() == entryType && Model.EntriesParameters.Count > i)
                {
                    object entryParams = Model.EntriesParameters[i];
                    widget.UpdateData(entryParams);
                }  
                else
                {
                    break;
                }
            }

            DisposeFrom(entriesUpdated);

            // Reused entries re-register so that their transforms, ids, index and Selected handler
            // are current.
            for (int j = 0; j < entriesUpdated; j++)
            {
                Widget entry = Entries[j];
                OnEntryInitialized(entry, GetId(j));
            }

            return AddEntries();
        }

        /// <summary>
        /// Disposes the entries from entriesUpdated to the end and removes them; an index equal to
        /// Count does nothing.
        /// </summary>
        protected void DisposeFrom(int entriesUpdated)
        {
            for (int i = entriesUpdated; i < Entries.Count; i++)
            {
                Widget widget = Entries[i];
                widget.Dispose();
            }

            int entriesToRemove = Entries.Count - entriesUpdated;
            Entries.RemoveRange(entriesUpdated, entriesToRemove);
        }

        protected void OnEntryInitialized(Widget widget, int id = 0)
        {
            // Unity's null check means a widget that finishes spawning after this list is
            // destroyed is not registered.
            if (this)
            {
                // Reused entries are found in place, and new spawns are appended; list order
                // matches spawn order because AddEntries runs the spawns in sequence.
                int i = Entries.FindIndex(item => item == widget);
                if (i < 0)
                {
                    Entries.Add(widget);
                    i = Entries.Count - 1;
                }

                EntriesTransforms.Add(widget.GetComponent<RectTransform>());
                if (id > 0)
                {
                    EntriesIdsToIndex[id] = i;
                }

                IListEntry listEntry = widget as IListEntry;
                if (listEntry != null)
                {
                    // Passes the widget's own slot index in the list.
                    listEntry.OnIndexChanged(i);
                    // Unsubscribing first keeps a reused entry from holding the handler twice.
                    listEntry.Selected -= EntryOnSelected;
                    listEntry.Selected += EntryOnSelected;
                }
            }
        }

        private IPromise AddEntries()
        {
            List<Func<IPromise>> spawns = new List<Func<IPromise>>();

            // Spawns start after the last reused entry; each is queued as a function so that
            // Promise.Sequence runs them one after another.
            for (int i = Entries.Count; i < Model.EntriesParameters.Count; i++)
            {
                object entryParams = Model.EntriesParameters[i];

                Widget entryPrefab = GetPrefab(i);

                spawns.Add(AddEntry(entryPrefab, entryParams, GetId(i)));
            }

            return Promise.Sequence(spawns);
        }

        protected Widget GetPrefab(int entryIndex)
        {
            // A per-index prefab in EntryPrefabs wins; past its end, EntryPrefab is used.
            return Model.EntryPrefabs != null && Model.EntryPrefabs.Count > entryIndex ? Model.EntryPrefabs[entryIndex] : Model.EntryPrefab;
        }

        protected int GetId(int entryIndex)
        {
            // Indexes past EntriesIds get id 0, which OnEntryInitialized does not record.
            return Model.EntriesIds.Count > entryIndex ? Model.EntriesIds[entryIndex] : 0;
        }

        protected Func<IPromise> AddEntry(Widget prefab, object parameters, int id)
        {
            // Spawn failures are only logged, and the sequence continues; a spawn that resolves after
            // a later InitializeEntries is disposed, since that call spawns its own.
            int initialization = _initializations;
            return () => AssetProvider.GetWidget(prefab, parameters, Container).Then(widget => { if (initialization != _initializations) widget.Dispose(); else OnEntryInitialized(widget, id); }, Debug.LogWarning);
        }

        public Widget GetEntryWidget(int index)
        {
            if (index < Entries.Count)
            {
                return Entries[index];
            }

            return null;
        }
        
        public Widget GetEntryWidgetById(int id)
        {
            if (EntriesIdsToIndex.TryGetValue(id, out int index))
            {
                return Entries[index];
            }

            return null;
        }

        public int GetEntryCount()
        {
            return Entries.Count;
        }

        protected void DisposeEntries()
        {
            for (int i = 0; i < Entries.Count; i++)
            {
                IListEntry listEntry = Entries[i] as IListEntry;
                if (listEntry != null)
                {
                    listEntry.Selected -= EntryOnSelected;
                }

                Entries[i].Dispose();
            }

            Entries.Clear();
            EntriesTransforms.Clear();
            EntriesIdsToIndex.Clear();
        }

        /// <summary>
        /// Single selection: the chosen entry gets true and every other entry false. OnItemSelected
        /// fires on every non-null selection, even a repeated one.
        /// </summary>
        protected virtual void EntryOnSelected(IListEntry selected)
        {
            for (int i = 0; i < Entries.Count; i++)
            {
                IListEntry listEntry = Entries[i] as IListEntry;
                if (listEntry != null)
                {
                    listEntry.OnSelectedChanged(listEntry == selected);
                }
            }

            if (selected != null && Model.OnItemSelected != null)
            {
                Model.OnItemSelected();
            }
        }

        public void Select(int index)
        {
            // -1 clears the selection; other indexes outside Entries are ignored.
            if (index == -1)
            {
                UnSelectAllEntries();
                return;
            }

            if (index >= Entries.Count || index < 0)
            {
                return;
            }

            EntryOnSelected(Entries[index] as IListEntry);
        }

        public virtual EntryScrollData GetEntryScrollData(int entryId)
        {
            // A directly owned entry answers only if it is active in the hierarchy; an inactive
            // one returns null without searching nested lists.
            if (EntriesIdsToIndex.ContainsKey(entryId))
            {
                RectTransform targetEntryTransform = EntriesTransforms[EntriesIdsToIndex[entryId]];
                return targetEntryTransform.gameObject.activeInHierarchy ? new EntryScrollData(targetEntryTransform) : null;
            }

            // Otherwise the search goes depth-first into entries that expose a scrollable nested
            // list and returns the first match.
            for (int i = 0; i < Entries.Count; i++)
            {
                Widget entry = Entries[i];
                Widget entryList = entry is IEntryListEntry ? ((IEntryListEntry) entry).GetEntryList() : null;
                EntryScrollData scrollData = entryList is IScrollableEntryList ? (entryList as IScrollableEntryList).GetEntryScrollData(entryId) : null;
                if (scrollData != null)
                {
                    return scrollData;
                }
            }

            return null;
        }

        public virtual float GetNormalizedScroll(EntryScrollData scrollData, RectTransform viewPort)
        {
            if (scrollData == null)
            {
                return 0.0f;
            }

            // A relative position of 0 means the entry is at the container top, which gives 1, the
            // top scroll value; results are clamped to 0..1.
            return 1.0f - Mathf.Clamp(scrollData.SetContainer(Container).SetViewport(viewPort).GetRelativeYPos(), 0.0f, 1.0f);
        }

        protected virtual void UnSelectAllEntries()
        {
            for (int i = 0; i < Entries.Count; i++)
            {
                IListEntry listEntry = Entries[i] as IListEntry;
                if (listEntry != null)
                {
                    listEntry.OnSelectedChanged(false);
                }
            }
        }

        public void SetBottomPadding(int padding)
        {
            // The LayoutGroup is taken from this widget's own GameObject, not from Container.
            if (!_layoutGroup)
            {
                _layoutGroup = GetComponent<LayoutGroup>();
            }

            _layoutGroup.padding.bottom = padding;
        }

        public void SetSpacing(float spacing)
        {
            EntryContainerLayoutGroup.spacing = spacing;
        }

        public void SetContainerPadding(RectOffset padding)
        {
            EntryContainerLayoutGroup.padding = padding;
        }
    }
}
