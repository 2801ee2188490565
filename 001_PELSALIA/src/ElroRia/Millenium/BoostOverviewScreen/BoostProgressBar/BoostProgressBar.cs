/*
 * Sets up the progress bar row for one boost entry from its state, remaining time and fill amount.
 * It clears the left label and uses the non-applicable background colour only for NONAPPLICABLE,
 * with the default colour otherwise. It then fills the right label with localized text or a time
 * string, and sets the primary fill.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.BoostOverviewScreen.BoostProgressBar
{
    public class BoostProgressBar : ProgressBar
    {
        [SerializeField]
        private ColorReference DefaultBackgroundColor;
        [SerializeField]
        private ColorReference NonApplicableBackgroundColor;
        [SerializeField]
        private LocalizationKey _boostIsDisabledLocKey;
        [SerializeField]
        private LocalizationKey _boostIsOffLocKey;

    public void SetBoostProgressBarState(BoostOverview.BoostEntryState state, long timeLeft, float fillValue)
        {
            SetLeftText(string.Empty);
            SetBackgroundColor(state == BoostOverview.BoostEntryState.NONAPPLICABLE ? NonApplicableBackgroundColor : DefaultBackgroundColor);
            LocalizationSystem localizer = Systems.Get<LocalizationSystem>();
            // Each later check overrides the earlier value, and the three states are mutually
            // exclusive, so each state yields one text. NONAPPLICABLE gives the disabled text,
            // INACTIVE the off text and ACTIVE the formatted timeLeft. Any other state leaves the
            // label empty.
            var value = state == BoostOverview.BoostEntryState.NONAPPLICABLE ? localizer.Text(_boostIsDisabledLocKey) : string.Empty;
            value = state == BoostOverview.BoostEntryState.INACTIVE ? localizer.Text(_boostIsOffLocKey) : value;
            value = state == BoostOverview.BoostEntryState.ACTIVE ? timeLeft.ToTimeString() : value;
            SetRightText(value);
            SetPrimaryFillValue(fillValue);
        }
    }
}
