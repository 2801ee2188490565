using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The framework's text. A text given by its localization key follows language changes.
    /// </summary>
    public class TextMoonshots : Text
    {
        private string _textLocalizationKey;

        /// <summary>
        /// Shows the key's text and shows it again in each new language.
        /// </summary>
        public string TextLocalizationKey
        {
            get { return _textLocalizationKey; }
            set
            {
                _textLocalizationKey = value;
                EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
                EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
                text = Systems.Get<LocalizationSystem>().Text(value);
            }
        }

        public void SetText(string textId, params object[] args)
        {
            text = Systems.Get<LocalizationSystem>().Text(textId, args);
        }

        public void SetTextStyle(TextStyleConfig textStyle)
        {
            fontSize = (int)textStyle.FontSize;
            if (textStyle.UpperCase)
            {
                text = text.ToUpper();
            }
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            text = Systems.Get<LocalizationSystem>().Text(_textLocalizationKey);
        }

        private void OnDestroy()
        {
            EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
        }
    }
}
