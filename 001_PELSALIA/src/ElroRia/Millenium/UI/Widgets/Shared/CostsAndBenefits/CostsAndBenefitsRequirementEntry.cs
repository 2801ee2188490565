/*
 * Extends the base entry with an action button and a fulfilled-state icon for a requirement. The
 * button takes its parameters from the model's ButtonParameters both at spawn and on every
 * ApplyParameters. Each apply also turns on rich text for the description and re-evaluates which
 * of the two extra widgets is visible.
 */
using UnityEngine;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    /// <summary>
    /// Costs and benefits requirement entry
    /// </summary>
    public class CostsAndBenefitsRequirementEntry : CostsAndBenefitsBaseEntry<RequirementEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionButton;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent FulfilledIcon;

        protected override IPromise InitializeData()
        {
            ActionButton.Parameters = Model.ButtonParameters;
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(ActionButton, ActionButton.Parameters),
                SpawnContentInLayout(FulfilledIcon, FulfilledIcon.Parameters));
        }

        /// <summary>
        /// Setup physical widget part IF not alreay initialized
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            ApplyParameters(Model);
        }

        /// <summary>
        /// Updates view with given data
        /// </summary>
        public override void ApplyParameters(RequirementEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            // Rich text is enabled after the base call has already written the description text.
            DescriptionLabel.As<LabelWidget>().SetRichText(true);
            ActionButton.Parameters = Model.ButtonParameters;
            ActionButton.As<DefaultButtonWidget>().UpdateData(ActionButton.Parameters);
            UpdateVisibilities();
        }

        /// <summary>
        /// Updates widget visibilities
        /// </summary>
        private void UpdateVisibilities()
        {
            // The two flags are independent, so an entry can show the fulfilled icon, the button,
            // both or neither.
            FulfilledIcon.As<ImageWidget>().Visible = Model.IsFulfilled;
            ActionButton.As<DefaultButtonWidget>().Visible = Model.ShowButton;
        }
    }
}
