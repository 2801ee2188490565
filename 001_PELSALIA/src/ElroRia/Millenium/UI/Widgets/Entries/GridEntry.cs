/*
 * Shows a list of items as a grid that splits open under the clicked item. The flat item list is
 * cut after the row holding the selection: rows up to it go to the first grid, the rest to the
 * second. A consumable-use input, spawned after the first grid and before the second, is visible
 * only while the entry is selected. Subclasses build the per-item parameters and may fill the use
 * input's parameters on each click. On a data change the previous selection is reapplied if its id
 * is still in the model; otherwise both grids return to the unsplit list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.UI.Widgets.Entries.Customization;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Entries
{
    public abstract class GridEntry<T> : ListEntry<T> where T : GridEntryParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent ItemsGrid;

        [SerializeField]
        [SlotConstrain(typeof(ConsumableUseInput))]
        protected ConsumableUseInputSlotContent SelectedContent;
        
        [SlotConstrain(typeof(EntryGrid))]
        [SerializeField]
        protected EntryGridSlotContent ItemsSecondGrid;
        
        /// <summary>
        /// Per-item entry parameters built by the subclass. Index i must match Model.ItemsIds[i],
        /// because indices found in ItemsIds are used to slice this list.
        /// </summary>
        protected List<object> ItemGridParameters;
        /// <summary>
        /// Id of the last clicked item; UpdateListEntry treats zero or below as no selection.
        /// </summary>
        protected int SelectedItemId;
        /// <summary>
        /// Quantity chosen in the use input; starts at 1 and is set by truncating the float value
        /// in OnQuantitiyValueChanged.
        /// </summary>
        protected int Amount = 1;
        protected int UsedConsumableId;

        protected abstract bool IsUseAvailable { get; }

        /// <summary>
        /// True when the inventory holds at least one of the selected consumable.
        /// </summary>
        protected bool IsInInventory =>
            Systems.Get<InventorySystem>().GetConsumableCountById(SelectedItemId, 0) > 0;

        protected override IPromise InitializeData()
        {
            // The grids get copies of the item list, so later Clear calls in UpdateEntryGrid never
            // empty ItemGridParameters itself; the second grid starts empty.
            InitializeItemGridParameters();
            ((EntryListParameters)ItemsGrid.Parameters).EntriesParameters = new List<object>(ItemGridParameters);
            ((EntryListParameters)ItemsSecondGrid.Parameters).EntriesParameters = new List<object>();
            // The base content, first grid, use input and second grid are spawned one after
            // another, in that order.
            return Promise.All(
                 Promise.Sequence(
                    () => base.InitializeData(),
                    () => SpawnContentInLayout(ItemsGrid, ItemsGrid.Parameters),
                    () => SpawnContentInLayout(SelectedContent, SelectedContent.Parameters),
                    () => SpawnContentInLayout(ItemsSecondGrid, ItemsSecondGrid.Parameters)));
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();

            // The use input starts hidden; UpdateState shows it again only while the entry is
            // selected.
            SelectedContent.As<ConsumableUseInput>().gameObject.SetActive(false);
            ResetEntries();
        }

        protected override IPromise OnDataChanged()
        {
            // Parameters are rebuilt first, so the reselection below slices the new list.
            InitializeItemGridParameters();

            UpdateListEntry();

            return base.OnDataChanged();
        }

        protected virtual void UpdateListEntry()
        {
            if (this.SelectedItemId > 0)
            {
                if (Model.ItemsIds.IndexOf(SelectedItemId) >= 0)
                {
                    OnItemClick(SelectedItemId);
                }
                else
                {
                    ResetEntries();
                }
            }
            else
            {
                ResetEntries();
            }
        }

        /// <summary>
        /// Puts the whole item list back into the first grid, empties the second, and refreshes all
        /// three slots; SelectedItemId keeps its value.
        /// </summary>
        protected void ResetEntries()
        {
            ((EntryListParameters)ItemsGrid.Parameters).EntriesParameters = new List<object>(ItemGridParameters);
            ((EntryListParameters)ItemsSecondGrid.Parameters).EntriesParameters = new List<object>();
            
            ItemsGrid.As<EntryGrid>().UpdateData(ItemsGrid.Parameters);
            ItemsSecondGrid.As<EntryGrid>().UpdateData(ItemsSecondGrid.Parameters);
            SelectedContent.As<ConsumableUseInput>().UpdateData(SelectedContent.Parameters);
        }

        protected abstract void InitializeItemGridParameters();

        protected virtual void OnItemClick(int itemClickedId)
        {
            SelectedItemId = itemClickedId;
            
            var columnCount = ItemsGrid.Parameters.Columns;
            var selectedItemIndex = Model.ItemsIds.IndexOf(itemClickedId);
            // Index just past the end of the selected item's row, clamped to the list length.
            // Example: with 4 columns, index 5 is in row 1, so maxIndex = min((5/4+1)*4, count) =
            // 8, or 6 when only 6 items exist.
            var maxIndex = Mathf.Min((((selectedItemIndex / columnCount) + 1) * columnCount), ItemGridParameters.Count);
            
            UpdateEntryGrid(ItemsGrid, selectedItemIndex, 0, maxIndex);
            
            // The second grid gets the remaining rows and index -1, since the selected index is
            // always below maxIndex and so lies in the first grid.
            UpdateEntryGrid(ItemsSecondGrid, -1, maxIndex, ItemGridParameters.Count);
            
            // Called before the use input refreshes, so parameters a subclass writes here are
            // shown at once.
            SetFlowParameters(itemClickedId, selectedItemIndex, IsInInventory);
            
            SelectedContent.As<ConsumableUseInput>().UpdateData(SelectedContent.Parameters);
        }

        /// <summary>
        /// Refills the widget's list in place with ItemGridParameters[startCount..maxCount-1]. The
        /// cast needs EntriesParameters to be a List&lt;object&gt;, which InitializeData and
        /// ResetEntries ensure.
        /// </summary>
        protected virtual void UpdateEntryGrid(EntryGridSlotContent widget, int selectedItemIndex, int startCount, int maxCount)
        {
            ((List<object>)((EntryListParameters)widget.Parameters).EntriesParameters).Clear();
            
            for (int i = startCount; i < maxCount; i++)
            {
                ((List<object>)((EntryListParameters)widget.Parameters).EntriesParameters).Add(ItemGridParameters[i]);
            }
            
            widget.As<EntryGrid>().UpdateData(widget.Parameters);
            widget.As<EntryGrid>().Select(selectedItemIndex);
        }

        protected virtual void SetFlowParameters(int itemClickedId, int selectedItemIndex, bool isInInventory)
        {
            // if empty then nothing is happening on select click
        }

        private void OnQuantitiyValueChanged(float value, int itemClickedId)
        {
            // Ids not in the model are ignored; otherwise the amount is stored truncated (2.7
            // becomes 2), and the raw value is passed to the model's callback when one is set.
            var index = Model.ItemsIds.IndexOf(itemClickedId);
            
            if(index >= 0)
            {
                Amount = (int) value;
                
                if (Model.OnQuantityValueChanged != null)
                {
                    Model.OnQuantityValueChanged(value, itemClickedId);
                }
            }
        }
        
        protected override void UpdateState()
        {
            base.UpdateState();

            if (SelectedContent.As<ConsumableUseInput>() != null)
            {
                SelectedContent.As<ConsumableUseInput>().gameObject.SetActive(IsSelected);
            }
        }
    }
}
