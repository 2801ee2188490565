/*
 * Displays a hero's profile with its name, level, experience bar, 3D model, equipment and buttons,
 * filled from the parameters the widget receives. InitializeData caches the hero, consumables and
 * inventory systems and wires the buttons according to whether this is the local player's own
 * hero. It then spawns every slot in parallel. For the own hero, it also subscribes to hero system
 * updates and refreshes the labels, bar and model from live system data. The customize and rename
 * buttons spend a consumable from inventory when one is stored and otherwise buy and use one.
 */
using System;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Crafting;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroProfileWidget : Widget<HeroProfileWidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent PlusButton;
        [SerializeField, SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InformationButton;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CustomizeButton;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent EditNameButton;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Level;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent HeroName;
        [SerializeField, SlotConstrain(typeof(ExperienceProgressBar))]
        protected SlotContent LevelBar;
        [SerializeField, SlotConstrain(typeof(HeroProfile3DModelWidget))]
        protected SlotContent HeroModel;
        [SerializeField, SlotConstrain(typeof(HeroProfileEquipment))]
        protected SlotContent Equipment;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent EquipmentInventory;

        /// <summary>
        /// Screen that the plus button opens; its AssetName is sent in an OpenScreen event.
        /// </summary>
        [SerializeField] private AssetReference _heroCustomizeScreen;
        /// <summary>
        /// Consumable ids spent by the customize and rename buttons, in that order.
        /// </summary>
        [SerializeField] private WodIdAsset _heroMakeoverConsumableId;
        [SerializeField] private WodIdAsset _heroRenameConsumableId;

        /// <summary>
        /// These systems are cached in InitializeData, so every handler below relies on it having
        /// run first.
        /// </summary>
        private HeroSystem _heroSystem;
        private ConsumablesSystem _consumablesSystem;
        private InventorySystem _inventorySystem;

        protected override IPromise InitializeData()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();

            // Another player's hero gets null actions, so these buttons do nothing. Plus and
            // customize are also disabled, while the edit-name button only loses its action.
            PlusButton.Parameters.Action = Model.IsMyHero ? PlusButtonPressed : null;
            CustomizeButton.Parameters.Action = Model.IsMyHero ? CustomizeButtonPressed : null;
            EditNameButton.Parameters.Action = Model.IsMyHero ? EditNameButtonPressed : null;

            PlusButton.Parameters.Enabled = Model.IsMyHero;
            CustomizeButton.Parameters.Enabled = Model.IsMyHero;
            HeroName.Parameters.Text = Model.HeroName;
            Level.Parameters.Text = Model.DisplayLevel.ToString();
            // The inventory action is always assigned, but the button is enabled only for the own
            // hero.
            EquipmentInventory.Parameters.Action = OnOpenEquipmentInventory;
            EquipmentInventory.Parameters.Enabled = Model.IsMyHero;

            // The returned promise resolves once every slot has spawned, and only then does the
            // visibility step run.
            return Promise.All(
                SpawnContentInLayout(PlusButton, PlusButton.Parameters),
                SpawnContentInLayout(InformationButton, InformationButton.Parameters),
                SpawnContentInLayout(CustomizeButton, CustomizeButton.Parameters),
                SpawnContentInLayout(EditNameButton, EditNameButton.Parameters),
                SpawnContentInLayout(Level, Level.Parameters),
                SpawnContentInLayout(HeroName, HeroName.Parameters),
                SpawnContentInLayout(LevelBar, GetLevelBarParams()),
                SpawnContentInLayout(Equipment, new HeroProfileEquipmentParameters().Set(Model.PlayerId, Model.PlayerProfileData)),
                SpawnContentInLayout(HeroModel, new HeroProfile3DModelWidgetParameters { ProfileModelId = Model.VisualId }),
                SpawnContentInLayout(EquipmentInventory, EquipmentInventory.Parameters)
            ).Then(() =>
            {
                SetButtonVisibility();
            });
        }

        private void OnOpenEquipmentInventory()
        {
            var craftingSystem = Systems.Get<CraftingSystem>();
            craftingSystem.OpenMainEquipmentScreen();
        }

        protected override void AddListeners()
        {
            // Only the own hero listens, because the handler reads the local hero system rather
            // than the model.
            if (Model.IsMyHero)
            {
                _heroSystem.HeroSystemUpdated += OnHeroSystemUpdated;
            }
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // This repeats the AddListeners check so subscribe and unsubscribe stay paired. If
            // IsMyHero changed between the two calls, the handler would stay subscribed.
            if (Model.IsMyHero)
            {
                _heroSystem.HeroSystemUpdated -= OnHeroSystemUpdated;
            }
            base.RemoveListeners();
        }

        /// <summary>
        /// Level, experience, name and visual id come straight from the hero system, not the model.
        /// The model therefore keeps its initial values while the screen shows current ones.
        /// </summary>
        private void OnHeroSystemUpdated()
        {
            // Unlike the initial ToString text, the refreshed level goes through the localization
            // number formatting.
            Level.As<LabelWidget>().SetText(Systems.Get<LocalizationSystem>().Number(_heroSystem.DisplayLevel));
            LevelBar.contentInstance.UpdateData(_heroSystem.GetHeroExperienceBarParameters);
            HeroName.As<LabelWidget>().SetText(_heroSystem.Name);

            HeroModel.As<HeroProfile3DModelWidget>().UpdateData(new HeroProfile3DModelWidgetParameters {ProfileModelId = _heroSystem.VisualWodId});
        }

        /// <summary>
        /// Another player's profile gets empty bar parameters; only the own hero takes its
        /// experience data from the hero system.
        /// </summary>
        protected ExperienceProgressBarParameters GetLevelBarParams()
        {
            if (Model.IsMyHero)
            {
                return _heroSystem.GetHeroExperienceBarParameters;
            }
            
            return new ExperienceProgressBarParameters();
        }

        protected void SetButtonVisibility()
        {
        }

        private void PlusButtonPressed()
        {
            EventsManager.SendEvent(new OpenScreen().Set(_heroCustomizeScreen.AssetName));
        }

        private void CustomizeButtonPressed()
        {
            UseConsumable(_heroMakeoverConsumableId.Id);
        }
        
        private void EditNameButtonPressed()
        {
            UseConsumable(_heroRenameConsumableId.Id);
        }

        /// <summary>
        /// Spends from inventory when the stored count covers amount, and otherwise buys and uses.
        /// For example, a count of 0 with amount 1 takes the buy path, while a count of 1 uses the
        /// stored one.
        /// </summary>
        private void UseConsumable(int consumableId, int amount = 1)
        {
            bool canUseInventoryConsumables = _inventorySystem.GetConsumableCountById(consumableId) >=amount;

            if (canUseInventoryConsumables)
            {
                _consumablesSystem.UseConsumableFromInventory(consumableId, amount);
            }
            else
            {
                _consumablesSystem.BuyAndUseConsumable(consumableId, amount);
            }
        }
    }
}
