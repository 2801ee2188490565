/*
 * Shows one reward row as the base entry plus an amount label, whose text comes from the model and
 * whose style follows the sign of the reward amount. InitializeData sets the label text and style
 * before spawning the label next to the base content. ApplyParameters swaps the model, restyles
 * the label, and pushes the new text into the already spawned label before the base applies the
 * rest.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    public class CostsAndBenefitsRewardEntry : CostsAndBenefitsBaseEntry<RewardEntryParameters>
    {
        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AmountLabel;
        
        /// <summary>
        /// Used for amounts above zero when the model allows style changes; _negativeAmountStyle is
        /// used for amounts below zero.
        /// </summary>
        [SerializeField] private TextStyleConfig _positiveAmountStyle;
        [SerializeField] private TextStyleConfig _negativeAmountStyle;
        /// <summary>
        /// Used for a zero amount, and for every amount when ChangeTextStyle is false.
        /// </summary>
        [SerializeField] private TextStyleConfig _defaultAmountStyle;
        
        protected override IPromise InitializeData()
        {
            // Text and style are set before the label is spawned, so its first draw is already
            // correct.
            AmountLabel.Parameters.LocalizedText = Model.RewardAmountLocalizedText;

            SetTextStyle();
            
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(AmountLabel, AmountLabel.Parameters)
            );
        }

        public void SetTextStyle()
        {
            if (Model.ChangeTextStyle)
            {
                // If either signed style is unassigned, the label keeps whatever style it already
                // had.
                if (_positiveAmountStyle && _negativeAmountStyle)
                {
                    // For example, RewardAmount 5 picks the positive style, -2 the negative one
                    // and 0 the default.
                    AmountLabel.Parameters.TextStyle = Model.RewardAmount > 0
                        ? _positiveAmountStyle
                        : Model.RewardAmount < 0
                            ? _negativeAmountStyle
                            : _defaultAmountStyle;
                }
            }
            else
            {
                AmountLabel.Parameters.TextStyle = _defaultAmountStyle;
            }
        }

        public override void ApplyParameters(RewardEntryParameters parameters)
        {
            Model = parameters;
            SetTextStyle();
            
            AmountLabel.Parameters.LocalizedText = parameters.RewardAmountLocalizedText;
            // Updates the spawned label directly, so it redraws without being spawned again.
            AmountLabel.As<LabelWidget>().ApplyParameters(AmountLabel.Parameters);
            
            base.ApplyParameters(parameters);
        }
    }
}
