/*
 * Shows the owned equipment for one slot, sorted by might, and lets the user equip, unequip or
 * break the selected item. The base class's InitializeData calls GetParameters, which builds the
 * entries and sets SelectedIndex from Model.SelectedItemId. OnInitialized then resolves _selected
 * from those entries before the base runs. A selection from the list also sets _selected, and
 * SetActionsState then either shows the equip and break buttons or shows the info text in their
 * place. Inventory updates rebuild the list, while hero equipment updates only refresh the equip
 * button label.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Equipment;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingEquipmentInventoryListScreen : CraftingEquipmentListScreen
    {
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        DefaultButtonSlotContent EquipButton = default;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        DefaultButtonSlotContent BreakButton = default;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        LabelSlotContent InfoText = default;
        
        [SerializeField]
        AssetReference _breakItemDialog = default;
        
        [SerializeField]
        LocalizationKey _craftingBtnEquipLocKey = default;
        
        [SerializeField]
        LocalizationKey _craftingBtnUnequipLocKey = default;
        
        [SerializeField]
        LocalizationKey _craftingInventoryEmptyListLocKey = default;
        
        /// <summary>
        /// Entry currently chosen, or null; cleared when listeners are removed. Both button
        /// handlers read its Equipment.
        /// </summary>
        CraftingEquipmentEntryParameters _selected;
        DefaultButtonWidget _breakButton;
        DefaultButtonWidget _equipButton;
        /// <summary>
        /// Last value passed to SetActionsState. OnInitialized ORs it with the current selection.
        /// </summary>
        bool _state;
        LabelWidget _infoText;
        DynamicEntryList _setsList;

        protected override IPromise InitializeData()
        {
            _state = false;
            SetsList.Parameters.OnSelectItemAction = OnSelectItemAction;
            EquipButton.Parameters.Action = OnEquipClicked;
            BreakButton.Parameters.Action = OnBreakClicked;
            
            // GetParameters, reached through base.InitializeData below, resets this to -1 again
            // and then sets it to the matching entry's index.
            SetsList.Parameters.SelectedIndex = -1;
            
            // The break button is spawned before the equip button, while the info text and base
            // content spawn alongside them.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(InfoText, InfoText.Parameters),
                Promise.Sequence(() => SpawnContentInLayout(BreakButton, BreakButton.Parameters),
                                 () => SpawnContentInLayout(EquipButton, EquipButton.Parameters)));
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
            _selected = null;
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<CraftingInventoryUpdatedEvent>(OnCraftigInventoryChanged)
                .Add<HeroEquipmentUpdatedEvent>(OnHeroEquipmentUpdated);
        }

        /// <summary>
        /// A change in equipped state can flip the Equip/Unequip label, so the button state is
        /// reapplied for the current selection.
        /// </summary>
        void OnHeroEquipmentUpdated(HeroEquipmentUpdatedEvent heroEquipmentUpdatedEvent) => SetActionsState(_selected != null);

        void OnCraftigInventoryChanged(CraftingInventoryUpdatedEvent eventData)
        {
            // Rebuilds entries and ids from the crafting system, which also recomputes
            // SelectedIndex against Model.SelectedItemId.
            GetParameters(out SetsList.Parameters.EntriesParameters, out SetsList.Parameters.EntriesIds);

            SetsList.As<DynamicEntryList>().UpdateData(SetsList.Parameters);
            UpdateListVisibilityState(SetsList.Parameters.EntriesParameters.Count > 0);
        }

        void OnEquipClicked()
        {
            // Sends the opposite of the current state: an equipped item is requested with false
            // (unequip), an unequipped one with true. This expects _selected to be set.
            bool isEquipped = Systems.Get<CraftingSystem>().IsEquipmentEquipped(_selected.Equipment.Id);
            EventsManager.SendEvent(new HeroEquipItemRequestEvent().Set(_selected.Equipment.Id, !isEquipped));
        }

        void OnBreakClicked() =>
            EventsManager.SendEvent(new OpenDialog().Set(_breakItemDialog.AssetName,
                new DisassembleEquipmentDialogParameters { Equipment = _selected.Equipment }));
        
        void OnSelectItemAction(object itemEntry)
        {
            // An entry of any other type casts to null, which hides the action buttons and shows
            // the info text.
            _selected = itemEntry as CraftingEquipmentEntryParameters;
            SetActionsState(_selected != null);

            if (_selected != null)
            {
                // The list is searched by equipment id to find the entry's position, and the list
                // is then forced to focus that row. Nothing is focused when the id is not found
                // (-1).
                int index = FindIndexOfSelectedEquipment(_selected.Equipment.Id);

                if (index >= 0 && _setsList)
                {
                    _setsList.ForceFocusEntryAtIndex(index);
                }
            }
        }

        public override void OnInitialized()
        {
            _equipButton = EquipButton.As<DefaultButtonWidget>();
            _breakButton = BreakButton.As<DefaultButtonWidget>();
            _infoText = InfoText.As<LabelWidget>();
            _setsList = SetsList.As<DynamicEntryList>();

            // Runs before base.OnInitialized, using the entries already filled during
            // InitializeData. It yields null when Model.SelectedItemId matches no entry.
            _selected = FindSelectedEquipmentParameters(Model.SelectedItemId);
            
            base.OnInitialized();

            SetActionsState(_state || (_selected != null && Model.SelectedItemId >= 0));
        }

        void SetActionsState(bool state)
        {
            _state = state;
            UpdateActionBarContent(state);
            if (state)
            {
                // The label is chosen from live equipped state: an equipped item shows the unequip
                // key, otherwise the equip key.
                bool isEquipped = Systems.Get<CraftingSystem>().IsEquipmentEquipped(_selected.Equipment.Id);
                if (_equipButton) _equipButton.SetText(isEquipped ? _craftingBtnUnequipLocKey : _craftingBtnEquipLocKey);
            }
        }

        /// <summary>
        /// The buttons and the info text are mutually exclusive; each widget is only touched if it
        /// has been spawned.
        /// </summary>
        void UpdateActionBarContent(bool areButtonsVisible)
        {
            if (_equipButton) _equipButton.Visible = areButtonsVisible;
            if (_breakButton) _breakButton.Visible = areButtonsVisible;
            if (_infoText) _infoText.Visible = !areButtonsVisible;
        }

        protected override void ApplyEmptyListText()
        {
            var localization = Systems.Get<LocalizationSystem>();
            
            // The localized slot name is passed as the argument of the empty-list message.
            EmptyList.Parameters.Text =
                localization.Text(_craftingInventoryEmptyListLocKey,
                    localization.Text(_craftingSystem.GetEquipmentSlotNameById(Model.SelectedSlotWodId)));
        }

        protected override void GetParameters(out List<object> itemParameters, out List<int> itemIds)
        {
            itemParameters = new List<object>();
            itemIds = new List<int>();
            // Stays -1 when no owned item matches Model.SelectedItemId. If several entries
            // matched, the last one would win.
            SetsList.Parameters.SelectedIndex = -1;

            var collectedList = _craftingSystem.GetPlayerOwnedEquipmentBySlotSortedByMight(Model.SelectedSlotWodId);
            for (int i = 0; i < collectedList.Count; i++)
            {
                itemParameters.Add(new CraftingEquipmentEntryParameters(collectedList[i]));
                // Equipment ids are long and are narrowed to int for the list's id array.
                itemIds.Add((int)collectedList[i].Id);

                if (collectedList[i].Id == Model.SelectedItemId)
                {
                    SetsList.Parameters.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Linear scan returning the position of the entry with the given equipment id, or -1. Null
        /// entries are skipped, while an entry of another type would make the explicit cast throw.
        /// </summary>
        int FindIndexOfSelectedEquipment(long selectedItemId)
        {
            for (int i = 0; i < SetsList.Parameters.EntriesParameters.Count; i++)
            {
                var item = (CraftingEquipmentEntryParameters)SetsList.Parameters.EntriesParameters[i];

                if (item != null && item.Equipment.Id == selectedItemId)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same scan as above, but it returns the entry itself, or null when nothing matches.
        /// </summary>
        CraftingEquipmentEntryParameters FindSelectedEquipmentParameters(long selectedItemId)
        {
            for (int i = 0; i < SetsList.Parameters.EntriesParameters.Count; i++)
            {
                var item = (CraftingEquipmentEntryParameters)SetsList.Parameters.EntriesParameters[i];

                if (item != null && item.Equipment.Id == selectedItemId)
                {
                    return item;
                }
            }

            return null;
        }

        protected override void UpdateListVisibilityState(bool visible)
        {
            base.UpdateListVisibilityState(visible);
            // The info text slot follows the list: when the list is empty and the empty label
            // shows, the info slot is hidden too.
            _layoutInstance.GetSlot(InfoText.SlotId).gameObject.SetActive(visible);
        }
    }
}
