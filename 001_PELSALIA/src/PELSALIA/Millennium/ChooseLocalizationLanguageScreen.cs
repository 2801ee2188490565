/*
 * Language picker screen. It lists the languages LocalizationSystem supports, preselects the
 * current one and remembers the row the player taps. On confirm it switches language only if the
 * choice differs, then closes the screen. Row indexes double as indexes into _options, which ties
 * the list entries, _selectedLanguage and OnConfirm together.
 */
using UnityEngine;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceLanguage;
using ElroRia.Millenium.UI.Widgets.Screens;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class ChooseLocalizationLanguageScreen : ScreenWidget<ChooseAllianceLanguageScreenParameters>
    {
        /// <summary>
        /// The language code with dashes removed fills {0}, so "en-US" becomes
        /// "settings_change_language_enUS_name".
        /// </summary>
        [SerializeField]
        private string _languageLocalizationKeyFormatter = "settings_change_language_{0}_name";

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent LanguageList;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ConfirmButton;
        
        private int _selectedLanguage;
        private string[] _options;

        private LocalizationSystem _localizationSystem;

        private string _minus = "-";

        private List<object> _entryParameters = new List<object>();

        protected override IPromise InitializeData()
        {
            _localizationSystem = Systems.Get<LocalizationSystem>();
            
            // Runs before spawning, so the list content is created with its entries and
            // preselected row already in place.
            LanguageList.Parameters.EntriesParameters = GetLanguageEntryParameters(out _selectedLanguage);
            LanguageList.Parameters.SelectedIndex = _selectedLanguage;
            ConfirmButton.Parameters.Action = OnConfirm;

            // Sequence receives functions, so each piece is spawned only when the sequence calls
            // it.
            return Promise.Sequence(
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(LanguageList, LanguageList.Parameters),
                () => SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters),
                () => SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters)
            );
        }

        private List<object> GetLanguageEntryParameters(out int selIndex)
        {
            // The list is a reused field and is itself returned, so LanguageList holds this same
            // list, and a later call clears and refills it.
            _entryParameters.Clear();

            _options = _localizationSystem.GetSupportedLanguages();

            string _currentLanguage = _localizationSystem.CurrentLanguage;
            // Stays 0, the first supported language, when no option matches the current one; if
            // several match case-insensitively, the last one wins.
            selIndex = 0;

            for (int i = 0; i < _options.Length; ++i)
            {
                _entryParameters.Add(new AllianceLanguageEntryParameters() { EntryId = i, OnEntrySelected = OnLanguageChosen, Text = string.Format(_languageLocalizationKeyFormatter, _options[i].Replace(_minus, string.Empty)) });
                if (string.Compare(_options[i], _currentLanguage, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    selIndex = i;
                }
            }

            return _entryParameters;
        }

        private void OnLanguageChosen(int language)
        {
            // Only records the index; nothing changes until OnConfirm.
            _selectedLanguage = language;
        }

        private void OnConfirm()
        {
            string _currentLanguage = _localizationSystem.CurrentLanguage;

            // The comparison ignores case, so an option "en-us" against a current "en-US" counts
            // as unchanged and SetLanguage is skipped.
            if (string.Compare(_options[_selectedLanguage], _currentLanguage, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                _localizationSystem.SetLanguage(_options[_selectedLanguage]);
            }

            // Sent whether or not the language changed; the null cast only gives the event its
            // type.
            EventsManager.SendEvent((CloseActiveScreen)null);
        }
    }
}
