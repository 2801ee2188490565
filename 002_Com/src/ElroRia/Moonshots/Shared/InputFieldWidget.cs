/*
 * Applies InputFieldParameters to a Unity InputField at init: placeholder, content settings,
 * background color via the field's ImageMoonshots, starting text and text style. It also adds
 * listeners that forward value changes and end of edit to the model's callbacks. Dispose removes
 * the listeners and resets the field's settings so the instance can be set up again.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;
    using UnityEngine.UI;

    public class InputFieldWidget : Widget<InputFieldParameters>
    {
        [SerializeField] protected InputField _inputField;
        [SerializeField] protected TextMoonshots _placeholderText;

        private ImageMoonshots _backgroundImage;

        protected override IPromise InitializeData()
        {
            if (_inputField == null)
            {
                _inputField = GetComponent<InputField>();
            }

            // The placeholder receives the key string itself.
            if (_placeholderText != null && Model.PlaceholderLocKey != null)
            {
                _placeholderText.SetText(Model.PlaceholderLocKey.Key);
            }

            _inputField.contentType = Model.ContentType;
            _inputField.characterLimit = Model.CharacterLimit;
            _inputField.lineType = Model.LineType;
            _inputField.readOnly = Model.ReadOnly;

            if (Model.BackgroundColor != null)
            {
                // The background component is only fetched when a color is given; Dispose relies
                // on the same check.
                _backgroundImage = _inputField.GetComponent<ImageMoonshots>();
                _backgroundImage.ColorReference = Model.BackgroundColor;
            }

            // LocalizedText wins when non-empty, else the raw Text is used.
            _inputField.text = string.IsNullOrEmpty(Model.InputFieldText.LocalizedText) ? Model.InputFieldText.Text : Model.InputFieldText.LocalizedText;
            var textComp = _inputField.textComponent as TextMoonshots;
            // The text style is only applied when the field's text component is a TextMoonshots;
            // the as cast yields null otherwise.
            if (textComp)
            {
                textComp.SetTextStyle(Model.InputFieldText.TextStyle);
            }

            if (Model.OnValidateAction != null)
            {
                // The lambda reads Model's callback on each change, so a later swap of Model or
                // its action is picked up.
                _inputField.onValueChanged.AddListener(value => Model.OnValidateAction(value));
            }

            if (Model.OnEndEditAction != null)
            {
                _inputField.onEndEdit.AddListener(value => Model.OnEndEditAction(value));
            }

            return Promise.Resolved();
        }

        public string InputText
        {
            // Returns an empty string while no InputField is known.
            get { return _inputField == null ? string.Empty : _inputField.text; }
            set
            {
                if (_inputField != null)
                {
                    _inputField.text = value;
                }
            }
        }

        public void SetCharacterLimit(int characterLimit)
        {
            _inputField.characterLimit = characterLimit;
        }

        public override void Dispose()
        {
            // RemoveAllListeners drops every runtime listener on these events, including ones
            // added by other code.
            _inputField.onValueChanged.RemoveAllListeners();
            _inputField.onEndEdit.RemoveAllListeners();
            _inputField.text = string.Empty;
            _inputField.characterLimit = 0;
            _inputField.contentType = InputField.ContentType.Standard;
            _inputField.readOnly = false;

            if (Model.BackgroundColor != null)
            {
                _backgroundImage.ColorReference = null;
            }

            base.Dispose();
        }
    }
}
