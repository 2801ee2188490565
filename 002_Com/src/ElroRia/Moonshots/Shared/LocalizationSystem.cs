using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Texts of the current language. Each language is one text asset named after its culture
    /// (e.g. "en-US"), a line a key: the key, a tab, then the text, with "\n" for a line break.
    /// A key the language lacks shows the unknown-key text. The chosen language is saved, and
    /// changing it sends LanguageChangedEvent.
    /// </summary>
    public class LocalizationSystem : MonoBehaviour, ISystem, ILocalizationSystem
    {
        private const string SAVE_KEY = "LocalizationSystemSaveData";

        [SerializeField]
        private TextAsset[] _languages = new TextAsset[0];

        /// <summary>
        /// Shown for a key the current language does not have; {0} is the key.
        /// </summary>
        [SerializeField]
        private string _unknownKeyFormat = "[{0}]";

        protected string m_currentLanguage;

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();
        private CultureInfo _culture = CultureInfo.InvariantCulture;

        public string CurrentLanguage { get { return m_currentLanguage; } }

        public NumberFormatInfo CurrentNumberFormat { get { return _culture.NumberFormat; } }

        protected ISave Save { get { return Systems.Get<ISave>(); } }

        protected AssetBundlesSystem BundlesSystem { get { return Systems.Get<AssetBundlesSystem>(); } }

        /// <summary>
        /// The current language is known from the start: the saved choice, else the first
        /// supported one. Its texts load once the dependencies are.
        /// </summary>
        public virtual void AwakeSystem()
        {
            var save = Save;
            if (save != null)
            {
                save.Load(SAVE_KEY, ref m_currentLanguage);
            }
            var supportedLanguages = GetSupportedLanguages();
            if (Array.IndexOf(supportedLanguages, m_currentLanguage) < 0 && supportedLanguages.Length > 0)
            {
                m_currentLanguage = supportedLanguages[0];
            }
        }

        /// <summary>
        /// The language is loaded once the dependencies are, so the saved choice can be read.
        /// </summary>
        public virtual void PostAwakeSystem()
        {
            InitializeDependencies().Then(LoadCurrentLanguage);
        }

        /// <summary>
        /// The asset bundles system, which the languages and their configs load from; its loads
        /// wait until it is initialized.
        /// </summary>
        protected virtual IPromise InitializeDependencies()
        {
            return BundlesSystem.Initialize();
        }

        /// <summary>
        /// Loads the texts of m_currentLanguage.
        /// </summary>
        protected virtual void LoadCurrentLanguage()
        {
            LoadLanguage(m_currentLanguage);
        }

        public virtual string[] GetSupportedLanguages()
        {
            var languages = new string[_languages.Length];
            for (int i = 0; i < _languages.Length; i++)
            {
                languages[i] = _languages[i].name;
            }
            return languages;
        }

        /// <summary>
        /// Switches to the language, saves the choice and tells the listeners.
        /// </summary>
        public void SetLanguage(string language)
        {
            m_currentLanguage = language;
            LoadLanguage(language);

            var save = Save;
            if (save != null)
            {
                save.Save(SAVE_KEY, language);
            }

            EventsManager.SendEvent(new LanguageChangedEvent());
        }

        private void LoadLanguage(string language)
        {
            _texts.Clear();
            var languageAsset = Array.Find(_languages, asset => asset.name == language);
            if (languageAsset != null)
            {
                foreach (var line in languageAsset.text.Split('\n'))
                {
                    var tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        _texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                    }
                }
            }

            try
            {
                _culture = string.IsNullOrEmpty(language) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(language);
            }
            catch (CultureNotFoundException)
            {
                _culture = CultureInfo.InvariantCulture;
            }
        }

        public bool Contains(string textId)
        {
            return textId != null && _texts.ContainsKey(textId);
        }

        public bool Contains(LocalizationKey key)
        {
            return key != null && Contains(key.Key);
        }

        public string Text(string textId)
        {
            if (string.IsNullOrEmpty(textId))
            {
                return string.Empty;
            }
            string text;
            return _texts.TryGetValue(textId, out text) ? text : string.Format(_unknownKeyFormat, textId);
        }

        public string Text(LocalizationKey key)
        {
            return key != null ? Text(key.Key) : string.Empty;
        }

        public string Text(string textId, params object[] args)
        {
            return Contains(textId) ? string.Format(Text(textId), args) : Text(textId);
        }

        public string Text(LocalizationKey key, params object[] args)
        {
            return key != null ? Text(key.Key, args) : string.Empty;
        }

        /// <summary>
        /// Each {name} in the text is replaced by the replacement under that name.
        /// </summary>
        public string Text(string textId, Hashtable replacements)
        {
            var text = Text(textId);
            if (replacements != null && Contains(textId))
            {
                foreach (DictionaryEntry replacement in replacements)
                {
                    text = text.Replace("{" + replacement.Key + "}", Convert.ToString(replacement.Value, CurrentNumberFormat));
                }
            }
            return text;
        }

        public string Text(LocalizationKey key, Hashtable replacements)
        {
            return key != null ? Text(key.Key, replacements) : string.Empty;
        }

        public string TextTo(string localizationName, Hashtable replacements = null)
        {
            return Text(localizationName, replacements);
        }

        public string Url(string textId)
        {
            return Text(textId);
        }

        public string Number(double number, int decimalPrecision = 0)
        {
            return number.ToString("N" + decimalPrecision, CurrentNumberFormat);
        }

        public string Currency(double number, int decimalPrecision = 0)
        {
            return number.ToString("C" + decimalPrecision, CurrentNumberFormat);
        }

        public string Percentage(double number, int decimalPrecision = 0)
        {
            return number.ToString("P" + decimalPrecision, CurrentNumberFormat);
        }

        public string Duration(double seconds, object option = null)
        {
            return Duration(TimeSpan.FromSeconds(seconds), option);
        }

        public string Duration(TimeSpan timeSpan, object option = null)
        {
            return timeSpan.Days > 0 ? timeSpan.ToString(@"d\.hh\:mm\:ss") : timeSpan.ToString(@"hh\:mm\:ss");
        }

        public string DateTime(double seconds, object option = null)
        {
            return DateTime(System.DateTime.UnixEpoch.AddSeconds(seconds), option);
        }

        public string DateTime(System.DateTime dateTime, object option = null)
        {
            return dateTime.ToString(_culture);
        }
    }
}
