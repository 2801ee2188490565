/*
 * Describes one player setting as an asset: either a toggle whose bool is saved under a key built
 * from the asset's name, or a button that opens a screen. Values go to the account save system
 * when IsAccountBound is set and to the general ISave system otherwise. SetValue raises
 * SettingChangedEvent when the value changes.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class Setting : ScriptableObject
    {
        public enum SettingType
        {
            Toggle,
            Button
        }

        public const string SAVE_FORMAT = "SETTING_{0}";

        [SerializeField, HelpBox("Dont forget to add this to a SettingsTab", "Info")]
        protected LocalizationKey NameId;
        [SerializeField]
        protected SettingType MySettingType;
        [SerializeField]
        protected bool DefaultValue;
        [SerializeField]
        protected AssetReference ScreenToOpen;
        [SerializeField, Tooltip("Indicates if this setting should be saved only to the current logged in player or for all accounts in the device")]
        protected bool IsAccountBound;

        private bool _currentValue;

        public bool IsValueOnSaveFile
        {
            // Load fills _currentValue by ref as a side effect, and its bool result is read as
            // whether the key exists.
            get { return SaveSystem.Load(SaveKey, ref _currentValue); }
        }

        private string SaveKey
        {
            // An asset named "Music" is stored under "SETTING_Music", so renaming the asset means
            // its earlier value is no longer found.
            get { return string.Format(SAVE_FORMAT, name); }
        }

        private ISave SaveSystem
        {
            get { return IsAccountBound ? Systems.Get<AccountSaveSystem>() : Systems.Get<ISave>(); }
        }

        public bool GetValue()
        {
            // Button settings skip the load and return whatever _currentValue already holds.
            if (MySettingType == SettingType.Toggle)
            {
                // With nothing saved, the default is returned but not written to the save file.
                if (!IsValueOnSaveFile)
                    _currentValue = DefaultValue;
            }

            return _currentValue;
        }

        public void SetValue(bool newValue)
        {
            // Saved on each call, so a first value equal to the starting one is stored too; the change
            // event is sent only on a real change, so setting the same value twice sends one event.
            SaveSystem.Save(SaveKey, newValue);
            if (_currentValue != newValue)
            {
                _currentValue = newValue;
                ElroRia.Moonshots.Shared.EventsManager.SendEvent(new SettingChangedEvent(this));
            }
        }

        public LocalizationKey GetLocalizationKey()
        {
            return NameId;
        }

        public SettingType GetSettingType()
        {
            return MySettingType;
        }

        public void Action()
        {
            EventsManager.SendEvent(new OpenScreen().Set(ScreenToOpen.AssetName));
        }
    }
}
