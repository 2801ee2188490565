/*
 * Model for the incentivized screens, filled through fluent setters that each return the same
 * instance. The title and description are given either as localization keys or as
 * already-localized strings, and each form clears the other. The four-argument overloads chain
 * title, rewards and an action that becomes the affirmative callback.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class IncentivizedAllianceScreenParameters : ScreenParameters
    {
        public Action OnAffirmative;
        /// <summary>
        /// When this is non-null, the reward screen shows the negative button.
        /// </summary>
        public Action OnNegative;
        public Action OnCloseButton { get; set; }
        public bool ShowCloseButton;
        public LocalizationKey DescriptionKey;
        public LocalizationKey TitleKey;
        public LocalizationKey NegativeButtonKey;
        public LocalizationKey AffirmativeButtonKey;
        /// <summary>
        /// This must be non-null before the reward screen initializes, since its entries are built
        /// from it.
        /// </summary>
        public List<IQuantityItemWod> Rewards;

        public string LocalizedDescription { get; private set; }
        public string LocalizedTitle { get; private set; }

        public IncentivizedAllianceScreenParameters Set(LocalizationKey title, LocalizationKey description)
        {
            TitleKey = title;
            DescriptionKey = description;

            // The localized strings are cleared so that only the key form remains set.
            LocalizedDescription = null;
            LocalizedTitle = null;

            return this;
        }

        public IncentivizedAllianceScreenParameters Set(string localizedTitle, string localizedDescription)
        {
            // The keys are nulled so that only the localized string form remains set.
            TitleKey = null;
            DescriptionKey = null;

            LocalizedDescription = localizedDescription;
            LocalizedTitle = localizedTitle;

            return this;
        }

        public IncentivizedAllianceScreenParameters Set(List<IQuantityItemWod> rewards)
        {
            Rewards = rewards;
            return this;
        }

        public IncentivizedAllianceScreenParameters Set(Action onAffirmative, LocalizationKey affirmativeKey = null)
        {
            OnAffirmative = onAffirmative;
            // Calling without a key resets any earlier affirmative key to null.
            AffirmativeButtonKey = affirmativeKey;
            return this;
        }

        /// <summary>
        /// This has its own name because Set(Action, LocalizationKey) is already taken by the
        /// affirmative setter.
        /// </summary>
        public IncentivizedAllianceScreenParameters SetNegativeAction(Action onNegative, LocalizationKey negativeKey = null)
        {
            OnNegative = onNegative;
            NegativeButtonKey = negativeKey;
            return this;
        }

        public IncentivizedAllianceScreenParameters Set(LocalizationKey title, LocalizationKey description, List<IQuantityItemWod> rewards, Action onDialogClose)
        {
            // onDialogClose becomes OnAffirmative and the affirmative key is reset to null;
            // OnNegative is left as it was.
            return Set(title, description)
                  .Set(rewards)
                  .Set(onDialogClose); 
        }

        public IncentivizedAllianceScreenParameters Set(string localizedTitle, string localizedDescription, List<IQuantityItemWod> rewards, Action onDialogClose)
        {
            return Set(localizedTitle, localizedDescription)
                .Set(rewards)
                .Set(onDialogClose);
        }

        public IncentivizedAllianceScreenParameters SetOnCloseButton(Action onCloseButton)
        {
            OnCloseButton = onCloseButton;

            return this;
        }
    }
}
