/*
 * Base class for a list entry that lays out items in two grids split around a selected item, with
 * a consumable-use input that is visible only while the entry is selected. A subclass fills
 * ItemGridParameters in the same order as Model.ItemsIds. Clicking an item puts every row up to
 * and including the clicked one into the first grid and the remaining items into the second, so
 * the use input can sit between them. Data changes rebuild the parameters and then either reapply
 * the current selection or return to the unsplit layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.UI.Widgets.Entries.Customization;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public abstract class GridEntry<T> : ListEntry<T> where T : GridEntryParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent ItemsGrid;
        [SerializeField]
        [SlotConstrain(typeof(ConsumableUseInput))]
        protected ConsumableUseInputSlotContent SelectedContent;
        [SerializeField]
        [SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent ItemsSecondGrid;

        /// <summary>
        /// Built by InitializeItemGridParameters. The grids receive copies or slices of it, never
        /// the list itself, so clearing a grid's entries leaves it intact.
        /// </summary>
        protected List<object> ItemGridParameters;
        /// <summary>
        /// Zero or less means no item is selected; UpdateListEntry restores only a positive id.
        /// </summary>
        protected int SelectedItemId;
        protected int Amount = 1;
        protected int UsedConsumableId;

        protected GridEntry() { }

        /// <summary>
        /// True when the inventory holds at least one of the selected consumable; passed on to
        /// SetFlowParameters on each click.
        /// </summary>
        protected bool IsInInventory => Systems.Get<InventorySystem>().GetConsumableCountById(SelectedItemId) > 0;

        protected override IPromise InitializeData()
        {
            InitializeItemGridParameters();
            
            ItemsGrid.Parameters.EntriesParameters = new List<object>(ItemGridParameters);
            ItemsSecondGrid.Parameters.EntriesParameters = new List<object>();

            // Promise.Sequence starts each step only after the previous one resolves, so the base
            // entry is ready before the grids and the use input are spawned.
            return Promise.All(Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(ItemsGrid, ItemsGrid.Parameters),
                () => SpawnContentInLayout(SelectedContent, SelectedContent.Parameters),
                () => SpawnContentInLayout(ItemsSecondGrid, ItemsSecondGrid.Parameters)));
        }

         public override void OnInitialized()
         {
            base.OnInitialized();

            // The use input starts hidden, and ResetEntries shows every item in the first grid
            // with the second grid empty.
            SelectedContent.As<ConsumableUseInput>().gameObject.SetActive(false);
            ResetEntries();
         }

        protected override IPromise OnDataChanged()
        {
            InitializeItemGridParameters();
            UpdateListEntry();
            return base.OnDataChanged();
        }

        protected abstract void InitializeItemGridParameters();

        protected virtual void UpdateListEntry()
        {
            // A selection survives a data change only if its id is still in ItemsIds; the item is
            // then clicked again so the grids are split anew with the fresh parameters.
            if (SelectedItemId > 0)
            {
                if (Model.ItemsIds.IndexOf(SelectedItemId) >= 0)
                {
                    OnItemClick(SelectedItemId);
                }
                else ResetEntries();
            }
            else ResetEntries();
        }

        protected void ResetEntries()
        {
            // Copies are handed out because UpdateEntryGrid clears and refills each grid's own
            // list.
            ItemsGrid.Parameters.EntriesParameters = new List<object>(ItemGridParameters);
            ItemsSecondGrid.Parameters.EntriesParameters = new List<object>();

            ItemsGrid.As<EntryGrid>().UpdateData(ItemsGrid.Parameters);
            ItemsSecondGrid.As<EntryGrid>().UpdateData(ItemsSecondGrid.Parameters);
            SelectedContent.As<ConsumableUseInput>().UpdateData(SelectedContent.Parameters);
        }

        protected virtual void OnItemClick(int itemClickedId)
        {
            SelectedItemId = itemClickedId;

            var listedEntriesPerRow = ItemsGrid.Parameters.Columns;

            // The index into ItemsIds is used as a position in ItemGridParameters, which relies on
            // both lists having the same order.
            var itemEntryIndex = Model.ItemsIds.IndexOf(itemClickedId);
            // The first grid ends with the clicked item's row. With 4 columns, the item at index 5
            // and 10 items: 5 / 4 = 1, (1 + 1) * 4 = 8, so indices 0 to 7 go to the first grid and
            // 8 to 9 to the second. The Min clamps a partly filled last row, and Columns must be
            // non-zero.
            var grid1MaxCount = Mathf.Min(listedEntriesPerRow * (itemEntryIndex / listedEntriesPerRow + 1), ItemGridParameters.Count);

            UpdateEntryGrid(ItemsGrid, itemEntryIndex, 0, grid1MaxCount);
            // Passing -1 selects nothing in the second grid, since the clicked item lies within
            // the first grid's range.
            UpdateEntryGrid(ItemsSecondGrid, -1, grid1MaxCount, ItemGridParameters.Count);

            SetFlowParameters(itemClickedId, itemEntryIndex, IsInInventory);

            SelectedContent.As<ConsumableUseInput>().UpdateData(SelectedContent.Parameters);
        }

        protected virtual void UpdateEntryGrid(EntryGridSlotContent widget, int selectedItemIndex, int startCount, int maxCount)
        {
            // Clearing reuses the grid's own list, which holds a copy, so ItemGridParameters is
            // not changed.
            widget.Parameters.EntriesParameters.Clear();
            for (var i = startCount; i < maxCount; i++)
            {
                widget.Parameters.EntriesParameters.Add(ItemGridParameters[i]);
            }

            widget.As<EntryGrid>().UpdateData(widget.Parameters);
            widget.As<EntryGrid>().Select(selectedItemIndex);
        }

        /// <summary>
        /// Hook for subclasses to fill SelectedContent.Parameters for the clicked item before the
        /// use input is refreshed; the default does nothing.
        /// </summary>
        protected virtual void SetFlowParameters(int itemClickedId, int selectedItemIndex, bool isInInventory)
        { }

        private void OnQuantitiyValueChanged(float value, int itemClickedId)
        {
            var validIndex = Model.ItemsIds.IndexOf(itemClickedId);
            // Changes for ids that are no longer listed are dropped without touching Amount or
            // notifying the model.
            if (validIndex >= 0)
            {
                Amount = (int)value;
                Model.OnQuantityValueChanged?.Invoke(value, itemClickedId);
            }
        }
        
        protected abstract bool IsUseAvailable { get; }

        protected override void UpdateState()
        {
            base.UpdateState();
            
            var itemsList = SelectedContent.As<ConsumableUseInput>();
            if (itemsList != null)
            {
                // The use input follows the entry's selection state each time the state is
                // updated.
                itemsList.gameObject.SetActive(IsSelected);
            }
        }
    }
}
