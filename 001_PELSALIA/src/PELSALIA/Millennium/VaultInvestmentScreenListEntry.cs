/*
 * Displays one row of a vault investment list: a description on one label slot and a preformatted,
 * styled amount on the other.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenListEntry : Widget<VaultInvestmentScreenListEntryParameters>
    {
        [SerializeField]
        private LabelSlotContentBehaviour _name;

        [SerializeField]
        private LabelSlotContentBehaviour _amount;

        /// <summary>
        /// Fills the slot parameters from the model before spawning, so the first build already has
        /// the name key, amount text and style.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _name.LabelParameters.LocId = Model.DescriptionKey;
            _amount.LabelParameters.LocalizedText = Model.LocalizedAmount;
            _amount.LabelParameters.TextStyle = Model.AmountStyle;

            return Promise.Resolved();
        }

        /// <summary>
        /// Overwrites only the amount label's text and leaves the model alone, so a later data
        /// change puts Model.LocalizedAmount back.
        /// </summary>
        public void SetAmountText(string newAmount)
        {
            LabelWidget amountText = _amount.GetSlotContent().As<LabelWidget>();

            if (amountText)
            {
                amountText.SetTextRaw(newAmount);
            }
        }

        /// <summary>
        /// Pushes new model values into labels that are already spawned. The amount is set raw
        /// because it is already localized, while the name goes through SetText as a localization
        /// key.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            LabelWidget amountText = _amount.GetSlotContent().As<LabelWidget>();

            if (amountText != null)
            {
                amountText.SetTextRaw(Model.LocalizedAmount);
                amountText.SetTextStyle(Model.AmountStyle);
            }

            LabelWidget nameLabel = _name.GetSlotContent().As<LabelWidget>();

            if (nameLabel != null)
            {
                nameLabel.SetText(Model.DescriptionKey);
            }

            return base.OnDataChanged();
        }
    }

    public class VaultInvestmentScreenListEntryParameters : WidgetParameters
    {
        public LocalizationKey DescriptionKey;
        public string LocalizedAmount;
        public TextStyleConfig AmountStyle;
    }
}
