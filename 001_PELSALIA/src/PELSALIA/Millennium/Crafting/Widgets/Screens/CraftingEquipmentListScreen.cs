/*
 * Base for screens that list equipment for one slot, with a title bar, an entry list and an
 * empty-list label. InitializeData fetches the crafting system first, because the subclass's
 * GetParameters and ApplyEmptyListText and the title lookup all use it. It then spawns the three
 * slots together. Once spawned, OnInitialized shows either the list or the empty label depending
 * on whether any entries were produced.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public abstract class CraftingEquipmentListScreen : ScreenWidget<CraftingEquipmentListScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar = default;
        
        [SerializeField, SlotConstrain(typeof(DynamicEntryList))]
        protected DynamicEntryListSlotContent SetsList = default;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent EmptyList = default;
        
        protected CraftingSystem _craftingSystem;

        protected override IPromise InitializeData()
        {
            _craftingSystem = Systems.Get<CraftingSystem>();
            GetParameters(out SetsList.Parameters.EntriesParameters, out SetsList.Parameters.EntriesIds);
            ApplyTitleBar();
            ApplyEmptyListText();
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(SetsList, SetsList.Parameters),
                SpawnContentInLayout(EmptyList, EmptyList.Parameters));
        }

        protected virtual void ApplyTitleBar()
        {
            // The title is the name of the slot given by Model.SelectedSlotWodId.
            TitleBar.Parameters.Text = _craftingSystem.GetEquipmentSlotNameById(Model.SelectedSlotWodId);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Zero entries hides the list and shows the empty-list label instead.
            UpdateListVisibilityState(SetsList.Parameters.EntriesParameters.Count > 0);
        }

        protected virtual void UpdateListVisibilityState(bool visible)
        {
            SetsList.As<Widget>().Visible = visible;
            EmptyList.As<Widget>().Visible = !visible;
        }

        /// <summary>
        /// Implementations must assign both lists, with ids paired to entries by position.
        /// </summary>
        protected abstract void GetParameters(out List<object> itemParameters, out List<int> itemIds);
        
        protected abstract void ApplyEmptyListText();
    }
}
