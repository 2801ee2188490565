/*
 * Shows a dialog listing crafting items, building one entry per material quantity and per
 * equipment item, and then spawning the title, the list and a close button. Materials are
 * converted through a temporary record that holds each material's quality, so they can be sorted
 * from highest to lowest quality before entries are made. Equipment entries are created in their
 * given order. Both the title bar's close control and the close button call Close.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using Systems = ElroRia.Moonshots.Shared.Systems;
using UnityEngine;
using Equipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment;

// ReSharper disable once CheckNamespace
namespace PELSALIA.Millennium.Crafting.Widgets.Screens

{
    public sealed class CraftingItemListDialog : DialogWidgetBase<CraftingItemListDialogParameters>
    {
        [SerializeField] [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent Items;

        [SerializeField] [SlotConstrain(typeof(DialogTitleBar))]
        private DialogTitleBarSlotContent Title;

        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent CloseButton;

        /// <summary>
        /// Materials are listed first, then equipment; either list may be null.
        /// </summary>
        protected override IPromise InitializeData()
        {
            // If Items is null a fresh list is created, so the equipment entries can still be
            // appended to it.
            var entries = Model.Items != null ? CreateParametersForEntries(Model.Items) : new List<object>();
            if (Model.EquipmentItems != null)
            {
                entries.AddRange(CreateParametersForEntries(Model.EquipmentItems));
            }
            Items.Parameters.EntriesParameters = entries;
            Title.Parameters.TitleFormat = Model.Title;
            Title.Parameters.Close = Close;
            CloseButton.Parameters.Action = Close;

            // Promise.All starts all three spawns together rather than one after another.
            return Promise.All(
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Items, Items.Parameters),
                SpawnContentInLayout(CloseButton, CloseButton.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Runs after base.OnInitialized, once the list widget exists to take the spacing.
            Items.As<EntryList>().SetSpacing(10);
        }

        /// <summary>
        /// Each material's quality is looked up once from the crafting system. Materials are then
        /// sorted with higher quality first, and an amount label is added only when the amount is
        /// positive. List.Sort is not stable, so materials of equal quality may come out in any
        /// order.
        /// </summary>
        private static List<object> CreateParametersForEntries(List<Quantity> materials)
        {
            var list = new List<object>();
            var tempList = new List<TempMaterialSorting>();
            var craftingSystem = Systems.Get<CraftingSystem>();
            for (int i = 0; i < materials.Count; i++)
            {
                tempList.Add(new TempMaterialSorting
                {
                    WodId = materials[i].WodId,
                    Amount = materials[i].Amount,
                    Quality = craftingSystem.GetMaterialById(materials[i].WodId).Quality
                });
            }

            tempList.Sort(CompareMaterialsByQuality);

            for (int i = 0; i < tempList.Count; i++)
            {
                var item = tempList[i];

                // Zero or negative amounts get a null label instead of a formatted number.
                var amountString = item.Amount > 0
                                       ? Systems.Get<LocalizationSystem>().Number(item.Amount)
                                       : null;

                list.Add(new OneTimeRewardEntryParameters()
                         .Set(item.WodId,
                              item.Amount,
                              amountString));
            }
            tempList.Clear();

            return list;
        }

        private static List<object> CreateParametersForEntries(List<Equipment> equipment)
        {
            var list = new List<object>();
            for (var i = 0; i < equipment.Count; i++)
            {
                var item = equipment[i];

                // Equipment entries use the level id as the item id, amount 0 and no label, and
                // carry the Equipment object itself.
                list.Add(new OneTimeRewardEntryParameters()
                         .Set(item.EquipmentSpec.LevelWodId, 0, null, item));
            }

            return list;
        }

        private class TempMaterialSorting
        {
            public int Quality;
            public int WodId;
            public long Amount;
        }

        private static int CompareMaterialsByQuality(TempMaterialSorting item0,
                                                     TempMaterialSorting item1)
        {
            // Arguments are swapped for descending order: qualities 2 and 5 compare as
            // 5.CompareTo(2), so quality 5 is listed first.
            return item1.Quality.CompareTo(item0.Quality);
        }
    }
}
