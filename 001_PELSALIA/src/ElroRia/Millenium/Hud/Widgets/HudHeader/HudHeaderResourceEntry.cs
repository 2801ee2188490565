/*
 * Shows one resource in the top HUD: its icon, the owned amount, and a button that opens the
 * consumables shop at a pack for that resource. The entry subscribes as an observer of the
 * resource's model and re-reads the amount from the stats system on every change. It rewrites the
 * label only when the whole-number part of the amount changes, or when a language change forces
 * it.
 */
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
    public class HudHeaderResourceEntry : Widget<HudHeaderResourceEntryParameters>,
        IObserver<ResourceModel>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Owned;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent BuyMoreButton;

        /// <summary>
        /// Last amount written to the label. The first update always writes the label.
        /// </summary>
        private double _currentAmount;

        /// <summary>
        /// Cleared again by OnLanguageChanged so the next update writes the label even if the
        /// amount is unchanged.
        /// </summary>
        private bool _hasWrittenAmount;

        protected override IPromise InitializeData()
        {
            MillenniumStatsSystem system = Systems.Get<MillenniumStatsSystem>();

            // The icon comes from the resource model found by the stat id held in the parameters.
            Icon.Parameters.SpriteId = system.GetResourceModelByStatId(Model.ResourceId).IconId;

            BuyMoreButton.Parameters.Action = GoToConsumables;

            return Promise.All(
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(Owned, Owned.Parameters),
                SpawnContentInLayout(BuyMoreButton, BuyMoreButton.Parameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Fills the label once the slots exist, because UpdateQuantities needs the spawned
            // LabelWidget.
            UpdateQuantities();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateQuantities();
            return base.OnDataChanged();
        }

        public void OnObservableChanged(ResourceModel observedObject)
        {
            // The passed model is ignored; the amount is looked up again through the stats system.
            UpdateQuantities();
        }

        private void UpdateQuantities()
        {
            LabelWidget ownedLabel = Owned.As<LabelWidget>();

            MillenniumStatsSystem system = Systems.Get<MillenniumStatsSystem>();
            double currentAmount = system.GetResourceModelByStatId(Model.ResourceId).CurrentValue;

            // The label must be alive (Unity object test), and the integer parts must differ.
            // Example: 12.3 to 12.9 keeps the label, while 12.9 to 13.1 rewrites it, since the
            // casts give 12 and 13.
            if (ownedLabel && (!_hasWrittenAmount || (int)currentAmount != (int)_currentAmount))
            {
                string quantityString = currentAmount.ToQuantityString();
                ownedLabel.SetText(quantityString);
                _currentAmount = currentAmount;
                _hasWrittenAmount = true;
            }
        }

        private void GoToConsumables()
        {
            OpenConsumablesScreenEvent openConsumablesScreenEvent = new OpenConsumablesScreenEvent();
            openConsumablesScreenEvent = openConsumablesScreenEvent.SetSubCategory(Systems.Get<ConsumablesSystem>().ResourcesPacksShopSubCategory);
            // The shop event gets the resource-pack subcategory and the first consumable pack that
            // contains this resource.
            openConsumablesScreenEvent = openConsumablesScreenEvent.SetConsumable(Systems.Get<ConsumablesSystem>().GetFirstConsumablePackWithResource(Model.ResourceId));
            EventsManager.SendEvent(openConsumablesScreenEvent);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            MillenniumStatsSystem system = Systems.Get<MillenniumStatsSystem>();
            // The observer is attached only when the stats system resolves, and RemoveListeners
            // detaches it under the same check.
            if (system != null)
            {
                ResourceModel resourceModel = system.GetResourceModelByStatId(Model.ResourceId);
                resourceModel.AddObserver(this);
            }

            this.Listeners().Add<LanguageChangedEvent>(OnLanguageChanged);
        }

        private void OnLanguageChanged(LanguageChangedEvent languageChangedEvent)
        {
            // Resetting the flag forces the next update to write the label again.
            _currentAmount = 0;
            _hasWrittenAmount = false;
            UpdateQuantities();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();

            MillenniumStatsSystem system = Systems.Get<MillenniumStatsSystem>();
            if (system != null)
            {
                ResourceModel resourceModel = system.GetResourceModelByStatId(Model.ResourceId);
                resourceModel.RemoveObserver(this);
            }
        }
    }
}
