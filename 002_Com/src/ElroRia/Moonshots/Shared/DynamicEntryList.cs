/*
 * Virtualized vertical list. It keeps alive only a window of recycled entry widgets, about twice
 * as many as fit in the viewport, and places each slot by hand at the row of the data it currently
 * shows. Scrolling turns the scroll value into a first data row (_dataOffset); when that row
 * changes, RefreshEntries rebinds every slot to its new data and repositions it. Selection is kept
 * as a data index, so it survives recycling, and each change is reported through the model's
 * OnSelectItemAction. InitializeData must run before InitializeEntries, because it caches the
 * viewport height and row pitch that later calculations divide by.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ElroRia.Moonshots.Shared
{
    public class DynamicEntryList : EntryListBase<DynamicEntryListParameters>
    {
        [SerializeField] private RectTransform _viewportRectTransform;
        [SerializeField] private LayoutElement _rootLayoutElement;
        [SerializeField] private LayoutElement _contentLayoutElement;
        [SerializeField] private ScrollRectMoonshots _scrollRect;

        /// <summary>
        /// ForceFocusEntryAtIndex scrolls to the row before the target plus this fraction of one
        /// row.
        /// </summary>
        [SerializeField, Range(0.0f, 1.0f)] private float _focusEntryOffsetMultiplier = 0.75f;

        /// <summary>
        /// Data row shown in slot 0; slot i shows row i + _dataOffset.
        /// </summary>
        private int _dataOffset;
        private int _numItems;
        /// <summary>
        /// Scrollable distance in pixels that a normalized scroll value is multiplied by.
        /// </summary>
        private float _contentHeight;
        /// <summary>
        /// Row pitch, MinItemSize.y + Padding.y truncated to int; it is used as an integer divisor,
        /// so it must be at least 1.
        /// </summary>
        private int _cachedEntrySize;
        /// <summary>
        /// Selected data row, or -1 for none.
        /// </summary>
        private int _selectedDataIndex = -1;
        /// <summary>
        /// Largest _dataOffset that still fills every slot with data.
        /// </summary>
        private int _maxDataOffset;
        private float _viewportCachedHeight;

        protected override IPromise OnDataChanged()
        {
            UnSelectAllEntries();
            return base.OnDataChanged();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            _scrollRect.onValueChanged.AddListener(OnScrollChagned);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAllListeners clears every listener on the scroll rect, not just
            // OnScrollChagned.
            _scrollRect.onValueChanged.RemoveAllListeners();
            // With _contentHeight back at zero, the next InitializeEntries derives row 0 from the
            // scroll position and then applies the selected-index start.
            _dataOffset = 0;
            _numItems = 0;
            _contentHeight = 0.0f;
        }

        private void OnScrollChagned(Vector2 scrollData)
        {
            // Example: y 0.4 with _contentHeight 4500 and a 50 pixel row gives 2700 pixels, which
            // is row 54, clamped to _maxDataOffset; y is treated as 1 at the top.
            int dataOffset = (int) ((1.0f - scrollData.y) * _contentHeight);
            int i = Mathf.Clamp(dataOffset / _cachedEntrySize, 0, _maxDataOffset);
            // Slots are rebound only when the first visible row changes, not on every scroll
            // event.
            if (i != _dataOffset)
            {
                _dataOffset = i;
                RefreshEntries();

                // With nothing selected, recycled widgets that kept a selected look are cleared;
                // this also raises OnSelectItemAction with null.
                if (_selectedDataIndex == -1)
                {
                    UnSelectAllEntries();
                }
            }
        }

        protected override IPromise InitializeData()
        {
            _selectedDataIndex = Model.SelectedIndex;

            // Takes the larger of the laid-out rect height and ViewportSize.y, so a viewport that
            // is not yet laid out still yields a usable height.
            _viewportCachedHeight = Mathf.Max(Mathf.Abs(_viewportRectTransform.rect.height), Model.ViewportSize.y);
            _cachedEntrySize = (int) (Model.MinItemSize.y + Model.Padding.y);

            return base.InitializeData();
        }

        public override void OnInitialized()
        {
            // Scrolls to the selected row before the base class applies Model.SelectedIndex; -1
            // ends with a scroll value of 1.0, the top.
            ForceFocusEntryAtIndex(_selectedDataIndex);
            base.OnInitialized();
        }

        protected override IPromise InitializeEntries()
        {
            // Example: a 500 pixel viewport and 50 pixel rows give 10 rows on screen and 20 slots;
            // with 100 entries, _maxDataOffset is 80 and _contentHeight is 5000 - 500 = 4500.
            int itemsOnScreen = Mathf.RoundToInt(Mathf.Abs(_viewportCachedHeight) / _cachedEntrySize);
            _numItems = Mathf.Min(Model.EntriesParameters.Count, itemsOnScreen * 2);
            _maxDataOffset = Mathf.Max(Model.EntriesParameters.Count - _numItems, 0);

            // Uses the _contentHeight left from the previous initialization, so a data change
            // keeps the current scroll row; the next line recomputes it for the new data.
            int dataOffset = (int) ((1.0f - _scrollRect.verticalNormalizedPosition) * _contentHeight);
            _dataOffset = Mathf.Clamp(dataOffset / _cachedEntrySize, 0, _maxDataOffset);
            _contentHeight = Mathf.Max((_cachedEntrySize * Model.EntriesParameters.Count) - _viewportCachedHeight, Model.ViewportSize.y);

            SetLayoutElementHeight();

            // When a row is selected and the scroll sits at row 0, the window starts _numItems
            // rows before the selected row; the next line keeps the start from going negative.
            _dataOffset = _selectedDataIndex >= 0 && _dataOffset == 0 ? _selectedDataIndex - _numItems : _dataOffset;
            _dataOffset = _dataOffset < 0 ? 0 : _dataOffset;

            EntriesTransforms.Clear();
            EntriesIdsToIndex.Clear();

            if (Entries.Count > _numItems)
            {
                DisposeFrom(_numItems);
            }

            if (Model.EntriesParameters.Count == 0)
            {
                UnSelectAllEntries();
            }

            return RefreshEntries();
        }

        /// <summary>
        /// Rebinds each slot to row i + _dataOffset. Existing widgets get UpdateData and their
        /// selected state, and missing slots are spawned in order. Positioning runs last in the
        /// same sequence, so new widgets are placed too.
        /// </summary>
        private IPromise RefreshEntries()
        {
            List<Func<IPromise>> spawns = new List<Func<IPromise>>();

            for (int i = 0; i < _numItems; i++)
            {
                int actualIndex = i + _dataOffset;

                if (actualIndex >= 0 && actualIndex < Model.EntriesParameters.Count)
                {
                    Widget widget = GetEntryWidget(i);
                    if (widget == null)
                    {
                        Widget entryPrefab = GetPrefab(i);
                        object entryParams = Model.EntriesParameters[actualIndex];
                        spawns.Add(AddEntry(entryPrefab, entryParams, GetId(i)));
                    }
                    else
                    {
                        widget.UpdateData(Model.EntriesParameters[actualIndex]);

                        IListEntry listEntry = widget as IListEntry;
                        if (listEntry != null)
                        {
                            listEntry.OnSelectedChanged(actualIndex == _selectedDataIndex);
                        }
                    }
                }
            }

            // Added after the spawns, so positions are set only once every spawn in this pass has
            // finished.
            spawns.Add(RefreshItemsPositions);

            return Promise.Sequence(spawns);
        }

        private IPromise RefreshItemsPositions()
        {
            for (int i = 0; i < _numItems; i++)
            {
                int actualIndex = i + _dataOffset;

                if (actualIndex >= 0 && actualIndex < Model.EntriesParameters.Count)
                {
                    SetPosition(GetEntryWidget(i), actualIndex);
                }
            }

            return Promise.Resolved();
        }

        private void SetPosition(Widget widget, int actualIndex)
        {
            // Every entry prefab must implement IDynamicListEntry, or this cast throws.
            IDynamicListEntry dynamicEntry = (IDynamicListEntry) widget;
            var anchoredPosition = dynamicEntry.Rect.anchoredPosition;
            anchoredPosition.x = Model.Padding.x;
            // Rows stack downward from the content top: row 7 with a 50 pixel pitch sits at y
            // -350.
            anchoredPosition.y = -actualIndex * _cachedEntrySize;
            dynamicEntry.Rect.anchoredPosition = anchoredPosition;
        }

        private void SetLayoutElementHeight()
        {
            // The content is tall enough for every row even though only the window is spawned,
            // which gives the scroll bar its full range.
            float sizeY = Mathf.Max(_cachedEntrySize * Model.EntriesParameters.Count, Model.ViewportSize.y);
            _contentLayoutElement.minHeight = sizeY;
            _contentLayoutElement.preferredHeight = sizeY;
            _rootLayoutElement.minHeight = Model.ViewportSize.y;
            _rootLayoutElement.preferredHeight = Model.ViewportSize.y;
        }

        protected override void EntryOnSelected(IListEntry selected)
        {
            int newIndex = -1;

            // Entries holds slots, so slot i maps to data row i + _dataOffset; with offset 12,
            // slot 3 is row 15. A null selection leaves newIndex at -1.
            for (int i = 0; i < Entries.Count; ++i)
            {
                var listEntry = Entries[i] as IListEntry;
                if (listEntry != null)
                {
                    listEntry.OnSelectedChanged(listEntry == selected);
                    if (listEntry == selected)
                    {
                        newIndex = i + +_dataOffset;
                    }
                }
            }

            // OnSelectItemAction fires only when the selected row changes.
            if (newIndex != _selectedDataIndex)
            {
                _selectedDataIndex = newIndex;
                RaiseSelectedItem(_selectedDataIndex == -1 ? null : Model.EntriesParameters[_selectedDataIndex]);
            }
        }

        protected override void UnSelectAllEntries()
        {
            base.UnSelectAllEntries();
            _selectedDataIndex = -1;
            // Raises null on every call, even when nothing was selected.
            RaiseSelectedItem(null);
        }

        private void RaiseSelectedItem(object entryParameters)
        {
            if (Model.OnSelectItemAction != null)
            {
                Model.OnSelectItemAction.Invoke(entryParameters);
            }
        }

        public void ForceFocusEntryAtIndex(int selectedIndex)
        {
            int clampedIndex = Mathf.Clamp(selectedIndex, 0, Model.EntriesParameters.Count - 1);
            // Example: for row 4 with 50 pixel rows and a multiplier of 0.75, the offset is 3 * 50
            // + 37.5 = 187.5; divided by a _contentHeight of 700 that gives 0.268, so the scroll
            // is set to 0.732.
            float entryOffset = (Mathf.Clamp(clampedIndex - 1, 0, clampedIndex) * _cachedEntrySize) + _cachedEntrySize * _focusEntryOffsetMultiplier;
            float normalizedOffset = entryOffset / _contentHeight;

            float focusIndex = normalizedOffset;
            // The first row, or -1, pins to the top and the last row pins to the bottom, skipping
            // the formula.
            if (selectedIndex <= 0)
            {
                focusIndex = 0.0f;
            }
            else if (selectedIndex == Model.EntriesParameters.Count - 1)
            {
                focusIndex = 1.0f;
            }

            _scrollRect.ForceScrollPosition(1.0f - focusIndex);
        }
    }
}
