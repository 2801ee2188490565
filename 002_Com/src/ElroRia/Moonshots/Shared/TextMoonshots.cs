using TMPro;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A plain text over the TextMeshProUGUI on the same object. A text given by its localization
    /// key follows language changes.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextMoonshots : MonoBehaviour
    {
        private TextMeshProUGUI _label;
        private string _textLocalizationKey;

        private TextMeshProUGUI Label
        {
            get
            {
                if (_label == null)
                {
                    _label = GetComponent<TextMeshProUGUI>();
                }
                return _label;
            }
        }

        public string text
        {
            get { return Label.text; }
            set { Label.text = value; }
        }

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
            if (textStyle.UpperCase && text != null)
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
