/*
 * Shows a background, a description and a buy button whose inline text is the summed instant-buy
 * cost of the model's cost items. The description text and button action are set before spawning.
 * The price is computed once all three parts have spawned and again on each data change.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    public sealed class BuyMissingResourcesWidget : Widget<BuyMissingResourcesParameters>
    {
        [SlotConstrain(typeof(ImageWidget))] [UnityEngine.SerializeField]
        private ImageSlotContent _background;

        [SlotConstrain(typeof(LabelWidget))] [UnityEngine.SerializeField]
        private LabelSlotContent _description;

        [SlotConstrain(typeof(DefaultButtonWidget))] [UnityEngine.SerializeField]
        private DefaultButtonSlotContent _buyButton;

        public double InstantCosts { get; private set; }

        protected override IPromise InitializeData()
        {
            _description.Parameters.Text = Systems.Get<LocalizationSystem>().Text(Model.BuyMissingResourcesTextId);
            _buyButton.Parameters.Action = Model.BuyButtonAction;

            // UpdateDisplay runs only after all three spawns resolve, so the button it refreshes
            // has been spawned.
            return Promise.All(
                    SpawnContentInLayout(_background, _background.Parameters),
                    SpawnContentInLayout(_description, _description.Parameters),
                    SpawnContentInLayout(_buyButton, _buyButton.Parameters))
                .Then(UpdateDisplay);
        }

        protected override IPromise OnDataChanged()
        {
            UpdateDisplay();

            return base.OnDataChanged();
        }

        public void UpdateDisplay()
        {
            // Reset first, so repeated calls recompute the total instead of adding to the previous
            // one; 1L is passed with every cost item.
            InstantCosts = 0;
            var consumablesSystem = Systems.Get<ConsumablesSystem>();

            foreach (QuantityItemWod quantityItemWod in Model.Costs)
            {
                InstantCosts += consumablesSystem.GetInstantBuyResourceCost(quantityItemWod, 1L);
            }

            // Shown with no decimal places through the localization system's number formatting.
            _buyButton.Parameters.OptionalInlineText = Systems.Get<LocalizationSystem>().Number(InstantCosts, 0);
            _buyButton.As<DefaultButtonWidget>().UpdateData(_buyButton.Parameters);
        }
    }
}
