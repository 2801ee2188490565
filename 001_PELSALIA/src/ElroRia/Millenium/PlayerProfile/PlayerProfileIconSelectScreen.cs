/*
 * Lets the player choose a profile icon from a grid, previews the choice in the header, and
 * applies it through the change-image consumable handler. InitializeData builds one grid entry per
 * icon durable, wires the three buttons and spawns every slot. OnInitialized then seeds the
 * selection with the equipped icon. After that, selection, equip and inventory events all go
 * through UpdateVisuals or the visibility toggle. Which of Use or Buy-and-Use is visible depends
 * only on whether the player owns a change-visual consumable.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Durables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileIconSelectScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;
        [SerializeField]
        [SlotConstrain(typeof(PlayerProfileIconAndNameWidget))]
        protected SlotContent IconAndNameHeader;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent UseButton;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent BuyAndUseButton;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CancelButton;
        [SerializeField]
        [SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent IconGridList;

        /// <summary>
        /// Set only by ProfileIconSelectedEvent; it stays 0 until the event sent in OnInitialized
        /// or a grid pick arrives.
        /// </summary>
        private int _selectedIconId;
        private PlayerProfileSystem _profileSystem;
        /// <summary>
        /// Read live from the profile system, so after an equip the comparison in UpdateVisuals
        /// uses the new icon.
        /// </summary>
        private int EquippedIconId { get { return _profileSystem.PlayerEquippedIconId; } }

        protected override IPromise InitializeData()
        {
            _profileSystem = Systems.Get<PlayerProfileSystem>();
            var consId = _profileSystem.SystemHelper.ChangeVisualConsumableId;
            // Quantity of the change-visual consumable's cost in the player's store; it is only
            // used as the inline label on the Buy-and-Use button.
            double cost = Systems.Get<ConsumablesSystem>().GetConsumableCosts(consId, Systems.Get<ConsumablesSystem>().PlayerStoreId).Quantity;

            // A new list replaces any earlier entries; entries follow the enumeration order of
            // PlayerImageDurableWods.Values.
            IconGridList.Parameters.EntriesParameters = new List<object>();
            foreach (var icon in _profileSystem.PlayerImageDurableWods.Values)
            {
                var iconEntry = new PlayerProfileIconSelectEntryParameters().Set(_profileSystem.GetSpriteIdByIconId(icon.Id), icon.Name, icon.Id, icon.DurableType);
                IconGridList.Parameters.EntriesParameters.Add(iconEntry);
            }

            UseButton.Parameters.Action = OnUseButtonPressed;
            BuyAndUseButton.Parameters.Action = OnBuyAndUseButtonPressed;
            BuyAndUseButton.Parameters.OptionalInlineText = Systems.Get<LocalizationSystem>().Number(cost);
            CancelButton.Parameters.Action = OnCancel;

            // Built from the last saved profile data. An AllianceId above 0 shows the alliance
            // sprite and name; otherwise the sprite is null and the localized no-alliance text is
            // shown.
            var iconAndNameData = new PlayerProfileIconAndNameWidgetParameters()
            {
                AllowChangeProfile = false,
                AllianceSpriteId = _profileSystem.CurrentPlayerLastSavedProfileData.AllianceId > 0 ? Systems.Get<AllianceSystem>().GetSymbolSpriteById(_profileSystem.CurrentPlayerLastSavedProfileData.AllianceVisualId) : null,
                AllianceNameText = _profileSystem.CurrentPlayerLastSavedProfileData.AllianceId > 0 ? _profileSystem.CurrentPlayerLastSavedProfileData.AllianceName : Systems.Get<LocalizationSystem>().Text(_profileSystem.SystemHelper.NoAllianceTextKey),
                PlayerVisualSpriteId = _profileSystem.GetSpriteIdByIconId(_profileSystem.PlayerEquippedIconId),
                AllianceId = _profileSystem.CurrentPlayerLastSavedProfileData.AllianceId,
                PlayerNameText = _profileSystem.CurrentPlayerLastSavedProfileData.Name
            };

            // Combines the base initialization and all six slot spawns into one promise.
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(IconAndNameHeader, iconAndNameData),
                SpawnContentInLayout(CancelButton, CancelButton.Parameters),
                SpawnContentInLayout(IconGridList, IconGridList.Parameters),
                SpawnContentInLayout(UseButton, UseButton.Parameters),
                SpawnContentInLayout(BuyAndUseButton, BuyAndUseButton.Parameters));
        }

        /// <summary>
        /// True when the inventory holds at least one change-visual consumable; this picks which of
        /// the two action buttons is shown.
        /// </summary>
        private bool PlayerHasChangeImageConsumable
        {
            get { return Systems.Get<InventorySystem>().GetConsumableCountById(_profileSystem.SystemHelper.ChangeVisualConsumableId) > 0; }
        }

        void OnCancel()
        {
            Close();
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<ProfileIconSelectedEvent>(OnIconSelected);
            this.Listeners().Add<ProfileIconEquippedEvent>(OnIconEquipped);
            this.Listeners().Add<PlayerInventoryUpdatedEvent>(OnInventoryUpdated);
            base.AddListeners();
        }

        /// <summary>
        /// Re-evaluates only button visibility, so buying or receiving the consumable swaps
        /// Buy-and-Use for Use; interactability is left as it was.
        /// </summary>
        void OnInventoryUpdated(PlayerInventoryUpdatedEvent eventData)
        {
            BuyAndUseButton.As<DefaultButtonWidget>().Visible = !PlayerHasChangeImageConsumable;
            UseButton.As<DefaultButtonWidget>().Visible = PlayerHasChangeImageConsumable;
        }
        protected override void RemoveListeners()
        {
            // Clears the listeners registered through this.Listeners() before the base class
            // removes its own.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Goes through the same event path as a grid pick, so the selection and header start
            // at the equipped icon when OnIconSelected is already listening.
            EventsManager.SendEvent(new ProfileIconSelectedEvent(EquippedIconId));
            // Both buttons start disabled, because the starting selection is the equipped icon and
            // there is nothing to change.
            BuyAndUseButton.As<DefaultButtonWidget>().Interactable = false;
            UseButton.As<DefaultButtonWidget>().Interactable = false;
            
            // Check for consumable amount to show correct BuyAndUseProfile  WOD
            BuyAndUseButton.As<DefaultButtonWidget>().Visible = !PlayerHasChangeImageConsumable;
            UseButton.As<DefaultButtonWidget>().Visible = PlayerHasChangeImageConsumable;

        }
        protected void OnIconSelected(ProfileIconSelectedEvent eventData)
        {
            _selectedIconId = eventData.IconWodId;
            UpdateVisuals();
        }

        protected void OnIconEquipped(ProfileIconEquippedEvent eventData)
        {
            // After an equip, EquippedIconId may now equal the selection, so re-running
            // UpdateVisuals disables the buttons.
            UpdateVisuals();
        }

        protected void UpdateVisuals()
        {
            // Example: with icon 5 equipped, selecting 5 disables both buttons and selecting 7
            // enables them; only one of the two is visible at a time.
            BuyAndUseButton.As<DefaultButtonWidget>().Interactable = !(_selectedIconId == EquippedIconId);
            UseButton.As<DefaultButtonWidget>().Interactable = !(_selectedIconId == EquippedIconId);
            BuyAndUseButton.As<DefaultButtonWidget>().Visible = !PlayerHasChangeImageConsumable;
            UseButton.As<DefaultButtonWidget>().Visible = PlayerHasChangeImageConsumable;

            // Previews the selected icon in the header even before it is applied.
            IconAndNameHeader.As<PlayerProfileIconAndNameWidget>().SetIconId(_selectedIconId);
        }
        protected void OnUseButtonPressed()
        {
            ChangeImage(false);
        }
        protected void OnBuyAndUseButtonPressed()
        {
            ChangeImage(true);
        }

        /// <summary>
        /// buyAndUse is true only from the Buy-and-Use button; the handler receives the currently
        /// selected icon id.
        /// </summary>
        void ChangeImage(bool buyAndUse)
        {
            var consumablesHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableChangePlayerImageHandler>();
            consumablesHandler.ChangeImage(_selectedIconId, buyAndUse);
        }
    }
}
