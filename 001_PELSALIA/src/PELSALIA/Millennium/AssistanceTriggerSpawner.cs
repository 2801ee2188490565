using System;
using System.Text;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Creates assistance triggers as children of this object and turns assistance on or off
    /// through a boolean setting. It also counts consecutive skips in the account save. Start reads
    /// the setting, registers cheats, subscribes to events and spawns triggers when assistance is
    /// enabled. Each AssistanceClosedEvent either resets or advances the skip streak. When the
    /// streak reaches _consecutiveSkipsToDisable, a dialog offers to disable assistance and shows
    /// the localized menu path to that setting.
    /// </summary>
    [RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
    public class AssistanceTriggerSpawner : MonoBehaviour
    {
        const string MENU_SETTINGS_ACCESS_SEPARATOR = " > ";

        const string ASSISTANCE_SKIP_STREAK_SAVE_KEY = "AssistanceSkipStreak";
        const string RESET_ASSISTANCE_CHEAT = "ResetAssistance";
        const string RESET_ASSISTANCE_CHEAT_DESCRIPTION = "Resets all assistances and enables them again";

        [SerializeField]
        private Setting _assistanceEnabledSetting;

        [SerializeField]
        private AssistanceTrigger[] _assistanceTriggerPrefabs;

        [SerializeField, NotNull, Tooltip("Dialog to open when skipping too many assistances")]
        private AssetReference _autoSkipDialog;

        [SerializeField, NotNull]
        private LocalizationKey _disableButtonKey;

        [SerializeField, NotNull]
        private LocalizationKey _continueButtonKey;

        [SerializeField, NotNull]
        private LocalizationKey _messageKey;

        [SerializeField, NotNull]
        private LocalizationKey _dialogTitleKey;

        /// <summary>
        /// The tooltip's "elemnent" spelling is part of the inspector text.
        /// </summary>
        [SerializeField, NotNull, Tooltip("Each elemnent will be joined in a string as \"A > B > C\"")]
        private LocalizationKey[] _disableSettingMenuAccessKeys;

        [Header("Consecutive Skips"), SerializeField, Tooltip("Amount of consecutive skips to automatically disable assistance")]
        private int _consecutiveSkipsToDisable = 2;

        private AccountSaveSystem _accountSaveSystem;

        /// <summary>
        /// Mirrors the setting, so AssistanceEnabledChanged can react only to real transitions.
        /// </summary>
        private bool _isAssistanceEnabled = true;
        
        void Start()
        {
            _isAssistanceEnabled = _assistanceEnabledSetting.GetValue();

            _accountSaveSystem = Systems.Get<AccountSaveSystem>();
            RegisterCheats();
            this.Listeners().Add<SettingChangedEvent>(OnSettingChangedEvent)
                .Add<AssistanceClosedEvent>(OnAssistanceSkippedEvent)
                .Add<ClearAssistanceTriggersEvent>(OnClearAssistanceTriggersEvent)
                .Add<SpawnAssistanceTriggersEvent>(OnSpawnAssistanceTriggersEvent);

            // Existing children are cleared before spawning, so triggers already in the hierarchy
            // are not duplicated.
            if (_isAssistanceEnabled)
            {
                ClearAllTriggers();
                SpawnTriggers();
            }
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Because of the Conditional attributes, calls to this method are compiled only when
        /// DEBUG, FORCE_DEBUG_TOOLS or DEVELOPMENT_BUILD is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.Conditional("FORCE_DEBUG_TOOLS"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        private void RegisterCheats()
        {
            CommandHandlers.RegisterCommandHandlers(this);
        }

        [CommandHandler(Name = RESET_ASSISTANCE_CHEAT, Description = RESET_ASSISTANCE_CHEAT_DESCRIPTION)]
        private void UnregisterAllRunTriggers()
        {
            // Without an account save system there are no seen flags to remove, and nothing is
            // done.
            if (!_accountSaveSystem)
            {
                return;
            }

            // Removes every prefab's seen flag, so InstantiatePrefabIfNecessary creates them all
            // again.
            for (int i = 0; i < _assistanceTriggerPrefabs.Length; i++)
            {
                AssistanceTrigger trigger = _assistanceTriggerPrefabs[i];

                _accountSaveSystem.Remove(trigger.SaveKey);
            }

            // Forces the setting on, then rebuilds the triggers from a clean state.
            _assistanceEnabledSetting.SetValue(true);
            ClearAllTriggers();
            SpawnTriggers();
        }

        private void SpawnTriggers()
        {
            for (int i = 0; i < _assistanceTriggerPrefabs.Length; i++)
            {
                AssistanceTrigger trigger = _assistanceTriggerPrefabs[i];

                // The returned instance is not kept. Live triggers are found again later through
                // GetComponentsInChildren.
                trigger.InstantiatePrefabIfNecessary(transform);
            }
        }

        private void ClearAllTriggers()
        {
            // Collects live triggers from this object and its children, then destroys each one
            // through its own Destroy so its listeners are removed.
            var triggersArray = GetComponentsInChildren<AssistanceTrigger>();
            foreach (var assistanceTrigger in triggersArray)
            {
                assistanceTrigger.Destroy();
            }
        }

        private void OnSettingChangedEvent(SettingChangedEvent eventData)
        {
            // The changed setting is matched by asset name, ignoring case.
            if (String.Compare(eventData.Changed.name, _assistanceEnabledSetting.name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                AssistanceEnabledChanged(eventData.Changed.GetValue());
            }
        }

        private void AssistanceEnabledChanged(bool isNowEnabled)
        {
            // When the value has not changed, only the mirror field is rewritten. On a real
            // change, either branch resets the skip streak.
            if (isNowEnabled != _isAssistanceEnabled)
            {
                if (isNowEnabled)
                {
                    SpawnTriggers();
                    ResetConsecutiveSkips();
                }
                else
                {
                    ClearAllTriggers();
                    ResetConsecutiveSkips();
                }
            }

            _isAssistanceEnabled = isNowEnabled;
        }

        private void ResetConsecutiveSkips()
        {
            _accountSaveSystem.Remove(ASSISTANCE_SKIP_STREAK_SAVE_KEY);
        }

        private void OnAssistanceSkippedEvent(AssistanceClosedEvent eventData)
        {
            switch (eventData.ClosedReason)
            {
                // A completed assistance breaks the streak.
                case AssistanceClosedReason.Completed:
                    ResetConsecutiveSkips();
                    break;
                case AssistanceClosedReason.Skipped:
                    // With the default limit of 2, the first skip loads 0 and saves 1. The second
                    // skip loads 1, reaches 2, removes the saved streak and opens the dialog.
                    int consecutiveSkips = 0;
                    _accountSaveSystem.Load(ASSISTANCE_SKIP_STREAK_SAVE_KEY, ref consecutiveSkips);
                    consecutiveSkips++;

                    if (consecutiveSkips >= _consecutiveSkipsToDisable)
                    {
                        ResetConsecutiveSkips();
                        OpenSkipDialog();
                    }
                    else
                    {
                        _accountSaveSystem.Save(ASSISTANCE_SKIP_STREAK_SAVE_KEY, consecutiveSkips);
                    }
                    break;
                // Any other close reason leaves the streak unchanged.
                default:
                    break;
            }
        }

        private void OpenSkipDialog()
        {
            var localizationSystem = Systems.Get<ILocalizationSystem>();
            string title = localizationSystem.Text(_dialogTitleKey);
            
            StringBuilder pathSb = new StringBuilder();
            // Localizes each key and joins the results with " > ", with no trailing separator.
            // Keys that read "Menu", "Settings" and "Help" give "Menu > Settings > Help". An empty
            // array gives an empty string.
            for (int i = 0; i < _disableSettingMenuAccessKeys.Length; i++)
            {
                var navigateKey = _disableSettingMenuAccessKeys[i];
                string navigate = localizationSystem.Text(navigateKey);
                pathSb.Append(navigate);

                if (i < _disableSettingMenuAccessKeys.Length - 1)
                {
                    pathSb.Append(MENU_SETTINGS_ACCESS_SEPARATOR);
                }
            }

            // The joined path is passed as an argument when the message text is localized.
            string message = localizationSystem.Text(_messageKey, pathSb.ToString());
            // Actions pair with button texts by position. Continue gets no action, and disable
            // calls ForceTurnOffAssistance.
            GenericDialogParameters parameters = new GenericDialogParameters(title, message)
                                        .SetButtonActions(null, ForceTurnOffAssistance)
                                        .SetButtonTexts(_continueButtonKey, _disableButtonKey);

            EventsManager.SendEvent(new OpenSneakyDialog().Set(_autoSkipDialog.AssetName, parameters));
        }
        
        private void ForceTurnOffAssistance()
        {
            // Saves the setting as off and removes the live triggers. After that, only a setting
            // change back to on, or the reset cheat, spawns triggers again.
            _assistanceEnabledSetting.SetValue(false);
            ClearAllTriggers();
        }

        /// <summary>
        /// Clearing first prevents duplicates: InstantiatePrefabIfNecessary only skips triggers
        /// already marked as seen.
        /// </summary>
        private void OnSpawnAssistanceTriggersEvent(SpawnAssistanceTriggersEvent eventData)
        {
            // Spawn requests are ignored while assistance is disabled.
            if (_isAssistanceEnabled)
            {
                ClearAllTriggers();
                SpawnTriggers();
            }
        }

        private void OnClearAssistanceTriggersEvent(ClearAssistanceTriggersEvent eventData)
        {
            // Clearing happens whether or not assistance is enabled.
            ClearAllTriggers();
        }
    }
}
