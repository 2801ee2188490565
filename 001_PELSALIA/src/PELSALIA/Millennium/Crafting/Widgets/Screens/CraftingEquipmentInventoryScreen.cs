/*
 * Shows the player's whole equipment inventory as a grid with an "owned of capacity" section
 * title. The grid starts with a tile that opens the expand-inventory dialog, then lists equipped
 * items, then the remaining owned items sorted by might, then empty placeholders. Inventory and
 * hero equipment events rebuild everything through ApplyParameters. Stats events always refresh
 * the title but rebuild the grid only when capacity changed. Clicking an item opens the per-slot
 * list screen preselected on that item.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Equipment;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ConsumablesSystem = ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingEquipmentInventoryScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))]
        StringSlotContent TitleBar = default;
        
        [SerializeField, SlotConstrain(typeof(SectionTitle))]
        SectionTitleSlotContent UsedSection;
        
        [SerializeField, SlotConstrain(typeof(EntryGrid))]
        EntryGridSlotContent InventoryGrid;

        [SerializeField]
        AssetReference _equipmentInventoryListScreen = default;
        
        [SerializeField]
        LocalizationKey _craftingEquipmentInventorySizeLocKey = default;
        
        CraftingSystem _craftingSystem;
        /// <summary>
        /// Capacity the grid was last built for. It starts at -1 and is reset to -1 on
        /// RemoveListeners, so the first stats update after that differs from it and rebuilds.
        /// </summary>
        int _inventorySlotsAmount = -1;
        
        protected override IPromise InitializeData()
        {
            _craftingSystem = Systems.Get<CraftingSystem>();
            InventoryGrid.Parameters.EntriesParameters = GetParameters();
            UsedSection.Parameters.Text = UsedSlotsTitleString;
            // Stored after GetParameters so that stats updates compare against the capacity this
            // grid was built with.
            _inventorySlotsAmount = _craftingSystem.EquipmentInventorySize;
            
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(UsedSection, UsedSection.Parameters),
                SpawnContentInLayout(InventoryGrid, InventoryGrid.Parameters));
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<CraftingInventoryUpdatedEvent>(OnCraftingInventoryUpdated)
                       .Add<StatsUpdatedEvent>(OnStatsUpdated)
                       .Add<HeroEquipmentUpdatedEvent>(OnHeroEquipmentUpdated);
        }

        void OnHeroEquipmentUpdated(HeroEquipmentUpdatedEvent heroEquipmentUpdatedEvent) =>
            ApplyParameters(Model);

        void OnStatsUpdated(StatsUpdatedEvent statsUpdatedEvent)
        {
            // The text is written to both the parameters and the spawned widget, so a later
            // rebuild from parameters shows the same value.
            UsedSection.Parameters.Text = UsedSlotsTitleString;
            UsedSection.As<SectionTitle>().Text = UsedSlotsTitleString;

            int index = _craftingSystem.EquipmentInventorySize;
            if (_inventorySlotsAmount != index)
            {
                _inventorySlotsAmount = index;
                InventoryGrid.Parameters.EntriesParameters = GetParameters();
                InventoryGrid.As<EntryGrid>().UpdateData(InventoryGrid.Parameters);
            }
        }

        /// <summary>
        /// The localization key gets two arguments: the number of owned items, then the inventory
        /// capacity.
        /// </summary>
        string UsedSlotsTitleString =>
            Systems.Get<LocalizationSystem>().Text(_craftingEquipmentInventorySizeLocKey, _craftingSystem.GetPlayerOwnedEquipmentAmount(), _craftingSystem.EquipmentInventorySize);

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
            _inventorySlotsAmount = -1;
        }

        void OnCraftingInventoryUpdated(CraftingInventoryUpdatedEvent eventData) => ApplyParameters(Model);
        
        List<object> GetParameters()
        {
            var itemParameters = new List<object>();
            var listEquipmentInHero = _craftingSystem.GetPlayerOwnedAndEquippedEquipment();

            // The first grid entry carries no equipment and acts as the "more slots" tile that
            // opens the expand dialog.
            itemParameters.Add(
                new CraftingEquipmentEntryParameters(null, OnAddMoreEquipmentSlots)
                {
                    IsMoreSlots = true
                });
            
            if (listEquipmentInHero != null && listEquipmentInHero.Count > 0)
            {
                for (int i = 0; i < listEquipmentInHero.Count; i++)
                {
                    itemParameters.Add(new CraftingEquipmentEntryParameters(listEquipmentInHero[i], OnItemClicked));
                }
            }

            var listSortedEquipment = _craftingSystem.GetPlayerOwnedEquipmentSortedByMight();
            if (listSortedEquipment != null && listSortedEquipment.Count > 0)
            {
                for (var i = 0; i < listSortedEquipment.Count; i++)
                {
                    // Items already listed as equipped are skipped here; List.Contains relies on
                    // Equipment's equality to detect them.
                    bool alreadyExist = listEquipmentInHero != null && listEquipmentInHero.Contains(listSortedEquipment[i]);
                    if (!alreadyExist)
                    {
                        itemParameters.Add(new CraftingEquipmentEntryParameters(listSortedEquipment[i], OnItemClicked));
                    }
                }
            }

            // Pads with empty, non-clickable entries until the count reaches capacity + 1, the
            // extra one covering the more-slots tile. For example, with capacity 10 and 3 items
            // there are 4 entries, so i runs 4..10 and adds 7, giving 11. If items already fill
            // capacity, nothing is added.
            for (int i = itemParameters.Count; i <= _craftingSystem.EquipmentInventorySize; i++)
            {
                itemParameters.Add(new CraftingEquipmentEntryParameters(null, null));
            }
            
            return itemParameters;
        }

        void OnAddMoreEquipmentSlots(Equipment equipment)
        {
            var handler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableEquipmentInventoryExpandHandler>();
            handler.OpenUseCraftingInventoryExpandDialog(false);
        }

        void OnItemClicked(Equipment equipment)
        {
            // The slot id and item id become the list screen's Model, which it uses to filter by
            // slot and to preselect this item.
            var parameters = new CraftingEquipmentListScreenParameters
            {
                SelectedSlotWodId = _craftingSystem.GetEquipmentSlotWodId(equipment),
                SelectedItemId = equipment.Id
            };

            EventsManager.SendEvent(
                new OpenScreen().Set(_equipmentInventoryListScreen.AssetName, parameters));
        }

        public override void ApplyParameters(ScreenParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;

            UsedSection.Parameters.Text = UsedSlotsTitleString;
            UsedSection.As<SectionTitle>().Text = UsedSlotsTitleString;
            InventoryGrid.Parameters.EntriesParameters = GetParameters();
            InventoryGrid.As<EntryGrid>().UpdateData(InventoryGrid.Parameters);
            // Keeps the cached capacity in step with the grid just rebuilt, so the next stats
            // update only rebuilds when capacity changes.
            _inventorySlotsAmount = _craftingSystem.EquipmentInventorySize;
        }
    }
}
