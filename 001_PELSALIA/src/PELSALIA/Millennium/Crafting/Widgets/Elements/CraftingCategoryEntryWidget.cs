/*
 * Builds one row of a crafting category list from CraftingCategoryParameters. InitializeData fills
 * the slot parameters, then spawns the lock text, go-to button, locked background, icon and an
 * extra count label alongside the base row. The locked state decides which of these widgets are
 * visible. It is applied in OnInitialized and again whenever ApplyParameters rebinds the row to a
 * new model. The count label's text depends on the category type, and the row subscribes to task
 * updates plus only the inventory event that can change that count.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium.UI.Widgets.Entries;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingCategoryEntryWidget : ProgressCategoryEntryWidget<CraftingCategoryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LockedBackground;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent GoToButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent IsLockedText;
        
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CategoryIcon;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AdditionalLabel;
        
        [SerializeField]
        private LocalizationKey _inventoryUsedLocKey;
        
        [SerializeField]
        private LocalizationKey _ownedLocKey;
        
        /// <summary>
        /// Set in InitializeData. GetAdditionalText and ApplyParameters both read it, so neither
        /// may run before the first InitializeData.
        /// </summary>
        private CraftingSystem _craftingSystem;
        
        // override the in progress function
        protected override bool IsInProgress(IList<ITask> activeTasks)
        {
            // The active task list is ignored; progress comes only from the model's optional
            // callback. With no callback, the row is never shown as in progress.
            if (Model.ProgressFunc != null)
            {
                return Model.ProgressFunc();
            }

            return false;
        }

        protected override IPromise InitializeData()
        {
            // Cached here because GetAdditionalText reads it a few lines below, and again on every
            // subscribed inventory event.
            _craftingSystem = Systems.Get<CraftingSystem>();
            GoToButton.Parameters.Action = Model.GoToAction;
                
            IsLockedText.Parameters.Text = Model.LockedText;
            // A locked category starts with its select button disabled. RefreshLockedState later
            // hides that button and makes it non-interactable as well.
            SelectButton.Parameters.Enabled = !Model.IsLocked;
            
            LockedBackground.Parameters.ImageType = Image.Type.Filled;
            LockedBackground.Parameters.FillCenter = true;

            CategoryIcon.Parameters.SpriteId = Model.Icon;
            CategoryIcon.Parameters.ImageType = Image.Type.Simple;
            
            // Computed for every category; the Inventory row shows used against capacity.
            AdditionalLabel.Parameters.Text = GetAdditionalText();
            
            // All spawns start together with the base initialization. The returned promise settles
            // once every one of them has.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(IsLockedText, IsLockedText.Parameters),
                SpawnContentInLayout(GoToButton, GoToButton.Parameters),
                SpawnContentInLayout(LockedBackground, LockedBackground.Parameters),
                SpawnContentInLayout(CategoryIcon, CategoryIcon.Parameters),
                SpawnContentInLayout(AdditionalLabel, AdditionalLabel.Parameters)
            );
        }

        private string GetAdditionalText()
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            
            // Inventory passes two numbers, used and capacity: 12 owned of 40 slots passes 12 and
            // 40 to the key. The slot, family and crate cases pass one owned count, and the slot
            // and family cases look it up by Model.CategoryId. Any other category gets an empty
            // label.
            switch (Model.Category)
            {
                case CraftingCategoryType.Inventory:
                    return localizationSystem.Text(_inventoryUsedLocKey, _craftingSystem.GetPlayerOwnedEquipmentAmount(), _craftingSystem.EquipmentInventorySize);
                case CraftingCategoryType.InventorySlot:
                    return localizationSystem.Text(_ownedLocKey, _craftingSystem.GetPlayerEquipmentAmountBySlotId(Model.CategoryId));
                case CraftingCategoryType.MaterialFamily:
                    return localizationSystem.Text(_ownedLocKey, _craftingSystem.GetOwnedMaterialAmountByFamilyId(Model.CategoryId));
                case CraftingCategoryType.InventoryCrate:
                    return localizationSystem.Text(_ownedLocKey, _craftingSystem.GetPlayerOwnedCratesAmount(ConsumableType.EquipmentCrate));
                case CraftingCategoryType.MaterialCrate:
                    return localizationSystem.Text(_ownedLocKey, _craftingSystem.GetPlayerOwnedCratesAmount(ConsumableType.MaterialCrate));
                default:
                    return string.Empty;
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<CraftingTaskUpdatedEvent>(OnTaskUpdated);

            // Inventory, InventorySlot and MaterialFamily refresh on crafting inventory changes,
            // and both crate types refresh on player inventory changes. Other categories only get
            // task updates, which matches their always-empty count label.
            switch (Model.Category)
            {
                case CraftingCategoryType.MaterialFamily:
                case CraftingCategoryType.Inventory:
                case CraftingCategoryType.InventorySlot:
                    this.Listeners().Add<CraftingInventoryUpdatedEvent>(OnCraftingInventoryUpdatedEvent);
                    break;
                case CraftingCategoryType.MaterialCrate:
                case CraftingCategoryType.InventoryCrate:
                    this.Listeners().Add<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent);
                    break;
            }
        }

        private void OnCraftingInventoryUpdatedEvent(CraftingInventoryUpdatedEvent eventData)
        {
            RefreshAdditionalText();
        }

        private void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent eventData)
        {
            RefreshAdditionalText();
        }

        private void RefreshAdditionalText()
        {
            // Does nothing when the label widget cannot be resolved, so an inventory event before
            // the slot exists is skipped.
            LabelWidget labelWidget = AdditionalLabel.As<LabelWidget>();
            if (labelWidget != null)
            {
                labelWidget.SetText(GetAdditionalText());
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Clears every listener registered through this.Listeners(), including the task
            // subscription and whichever inventory subscription AddListeners chose.
            this.Listeners().RemoveAll();
        }
        
        private void OnTaskUpdated(CraftingTaskUpdatedEvent craftingTaskUpdatedEvent)
        {
            UpdateInProgress();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Runs here rather than in InitializeData because it reaches the spawned widgets
            // through As<>.
            RefreshLockedState();
        }

        protected void RefreshLockedState()
        {
            // A locked row shows the lock text, locked background and go-to button, and hides the
            // arrow and select button. An unlocked row shows the opposite set.
            ArrowIcon.As<ImageWidget>().Visible = !Model.IsLocked;
            IsLockedText.As<LabelWidget>().Visible = Model.IsLocked;
            SelectButton.As<DefaultButtonWidget>().Visible = !Model.IsLocked;
            SelectButton.As<DefaultButtonWidget>().Interactable = !Model.IsLocked;
            LockedBackground.As<ImageWidget>().Visible = Model.IsLocked;
            GoToButton.As<DefaultButtonWidget>().Visible = Model.IsLocked;
            
            // When the model has no icon id, the whole icon slot is deactivated instead of showing
            // an empty image.
            _layoutInstance.GetSlot(CategoryIcon.SlotId).gameObject.SetActive(!string.IsNullOrEmpty(Model.Icon));
        }

        public override void ApplyParameters(CraftingCategoryParameters parameters)
        {
            base.ApplyParameters(parameters);
            // Model is reassigned after the base call so every refresh below reads the new
            // parameters. The existing widgets are updated in place rather than spawned again.
            Model = parameters;

            RefreshLockedState();
            
            IsLockedText.As<LabelWidget>().SetText(Model.LockedText);
            NameLabel.As<LabelWidget>().SetText(Model.CategoryNameId);
            GoToButton.As<DefaultButtonWidget>().SetAction(Model.GoToAction);
            CategoryIcon.As<ImageWidget>().SetSprite(Model.Icon);
            RefreshAdditionalText();
        }
    }
}
