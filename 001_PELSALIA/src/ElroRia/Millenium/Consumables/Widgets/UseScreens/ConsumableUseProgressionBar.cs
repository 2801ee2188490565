/*
 * Draws a titled progress bar of a value against Model.MaximumValue, along with an action button.
 * The primary fill shows the current value as a fraction of the maximum, with a proportion label.
 * The secondary fill stacks a preview on that stored fraction, so SetPrimaryProgressbarValue must
 * run before SetSecondaryProgressbarValue for the preview to start in the right place.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
    public class ConsumableUseProgressionBar : Widget<ConsumableUseProgressionBarParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField]
        [SlotConstrain(typeof(ProgressBar))]
        protected SlotContent ProgressBar;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Action;

        [SerializeField]
        protected LocalizationKey _proportionProgressBarLocKey;

        /// <summary>
        /// The primary fraction is kept so the secondary fill can be stacked on it.
        /// </summary>
        private float _primaryFillValue;

        protected override IPromise InitializeData()
        {
            // The click handler is assigned before spawning, so the button is created with it.
            Action.Parameters.Action = Model.ActionClicked;

            return Promise.All(
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(ProgressBar, null),
                SpawnContentInLayout(Action, Action.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            var progressBar = ProgressBar.As<ProgressBar>();
            // The right text is cleared and the button starts non-interactable.
            progressBar.SetRightText(String.Empty);
            Action.As<DefaultButtonWidget>().Interactable = false;
        }

        public void SetTitle(string title)
        {
            Title.As<LabelWidget>().SetText(title);
        }

        public void SetPrimaryProgressbarValue(float value)
        {
            var progressBar = ProgressBar.As<ProgressBar>();

            // A value of 200 against a maximum of 500 gives 0.4; because the division is float, a
            // maximum of 0 yields infinity or NaN rather than throwing.
            _primaryFillValue = value / Model.MaximumValue;
            progressBar.SetPrimaryFillValue(_primaryFillValue);
            // The label receives the value truncated to long and the maximum, formatted through
            // the localization key.
            progressBar.SetLeftText(_proportionProgressBarLocKey.Text((long) value, Model.MaximumValue));
        }

        public void SetSecondaryProgressbarValue(float value)
        {
            var progressBar = ProgressBar.As<ProgressBar>();

            // With a primary fill of 0.4, a preview of 300 against a maximum of 500 gives 0.4 +
            // 0.6 = 1.0.
            progressBar.SetSecondaryFillValue(_primaryFillValue + value / Model.MaximumValue);
        }
    }

    public class ConsumableUseProgressionBarParameters : WidgetParameters
    {
        public Action ActionClicked { get; private set; }
        /// <summary>
        /// The maximum is the divisor for both the primary and the secondary fill.
        /// </summary>
        public long MaximumValue { get; private set; }

        public ConsumableUseProgressionBarParameters Set(Action actionClicked, long maximumValue)
        {
            ActionClicked = actionClicked;
            MaximumValue = maximumValue;

            return this;
        }
    }
}
