/*
 * List row for one Setting: a localized description plus either an action button wired to
 * Setting.Action or a toggle whose flips go to Setting.SetValue.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SettingEntry : ListEntry<SettingEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionLabel;
        
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionButton;
        
        [SerializeField]
        [SlotConstrain(typeof(ToggleButtonWidget))]
        protected SlotContent ToggleButton;
        
        protected override IPromise InitializeData()
        {
            DescriptionLabel.Parameters.LocId = Model.MySetting.GetLocalizationKey();
            // Set for toggle settings too, but only the Button type actually spawns this button.
            ActionButton.Parameters.Action = Model.MySetting.Action;

            Setting.SettingType settingType = Model.MySetting.GetSettingType();

            IPromise switchButtonPromise = null;

            switch (settingType)
            {
                case Setting.SettingType.Button:
                    {
                        switchButtonPromise = SpawnContentInLayout(ActionButton, ActionButton.Parameters);
                        break;
                    }
                case Setting.SettingType.Toggle:
                    {
                        // StartingValue comes from GetValue, so the toggle shows the saved value
                        // or, when none exists, the setting's default.
                        switchButtonPromise = SpawnContentInLayout(ToggleButton, new ToggleButtonWidgetParameters
                        {
                            Action = OnToggleButton,
                            StartingValue = Model.MySetting.GetValue()
                        });
                        break;
                    }
            }

            // Resolves once the base entry, background, label and the chosen button have all
            // spawned.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(AlternateBackgroundImage, AlternateBackgroundImage.Parameters),
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
                switchButtonPromise
                );
        }

        private void OnToggleButton(bool value)
        {
            // Goes through SetValue, so each flip is saved and listeners learn of the change.
            Model.MySetting.SetValue(value);
        }
    }
}
