/*
 * Drives a button made of a background, a decoration, a main icon and text, plus an optional
 * inline row with its own icon and text. ApplyParameters keeps the parameters object and writes
 * content into it. It then applies the type config (sizes, fonts) and the style config (sprites,
 * colours), and ends with a layout pass that shows or hides containers according to the content
 * present. Setting Interactable recolours everything through ApplyState, which mixes the style
 * config with the serialized normal and disabled state assets. InitializeData must apply
 * parameters before the base class sets Interactable, because the override reads the stored
 * parameters.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ButtonWidget : ButtonWidgetBase<ButtonParameters>
    {
        #region Inspector

        [SerializeField]
        private Image _buttonBackground;
        [SerializeField]
        private LayoutElement _layoutElement;

        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Image _decoration;
        [SerializeField]
        private RectTransform _iconRectTransform;

        [SerializeField]
        private Image _inlineIcon;
        [SerializeField]
        private Image _inlineBackground;
        [SerializeField]
        private RectTransform _inlineIconRectTransform;

        [SerializeField]
        private Text _text;
        [SerializeField]
        private Text _inlineText;

        [SerializeField]
        private RectTransform _buttonContainer;
        [SerializeField]
        private RectTransform _iconContainer;
        [SerializeField]
        private GameObject _contentContainer;
        [SerializeField]
        private GameObject _inlineContainer;
        [SerializeField]
        private RectTransform _inlineIconContainer;
        [SerializeField]
        private LayoutElement _inlineContainerLayoutElement;
        [SerializeField]
        private LayoutElement _iconContainerLayoutElement;
        [SerializeField]
        private RectTransform _inlineContentRectTransform;

        [SerializeField]
        private ButtonStateConfig _normalState;
        [SerializeField]
        private ButtonStateConfig _disabledState;

        #endregion

        /// <summary>
        /// The last parameters applied, held as the caller's own object, so SetText, SetIcon and
        /// SetInlineIcon write their values back into it.
        /// </summary>
        private ButtonParameters _parameters;

        /// <summary>
        /// Parameters go first: the base call sets Interactable to true, and this class's
        /// Interactable setter reads _parameters, which stays null until ApplyParameters has run.
        /// </summary>
        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            SetAction(Model.Action);

            return base.InitializeData();
        }

        public override void ApplyParameters(ButtonParameters parameters)
        {
            base.ApplyParameters(parameters);

            _parameters = parameters;

            ApplyContent(parameters.Text, parameters.Icon, parameters.InlineText, parameters.InlineIcon);

            // Type and style are optional; when either is missing, the current sizes, fonts and
            // sprites stay as they are.
            if (parameters.Type != null)
                ApplyType(parameters.Type);
            if (parameters.Style != null)
                ApplyStyle(parameters.Style);

            // Layout runs after all content is in place, because it decides visibility from the
            // text and sprites currently shown.
            ApplyLayout();
            // Re-runs the setter with the current value so that ApplyState can replace the normal
            // sprite and colours ApplyStyle just set, using the disabled look when the button is
            // off.
            Interactable = Interactable;
        }

        public override bool Interactable
        {
            set
            {
                base.Interactable = value;
                // Reads _parameters, so ApplyParameters must have run once before this setter;
                // with no style set, only the Button's interactable flag changes.
                if (_parameters.Style != null)
                    ApplyState(_parameters.Style);
            }
        }

        public void SetInlineText(string text)
        {
            string oldText = _inlineText.text;
            _inlineText.text = Systems.Get<LocalizationSystem>().Text(text);

            // Relayout happens only when the line switches between empty and non-empty, for
            // example from "" to "Sale"; changing "Sale" to "New" keeps the current layout. The
            // old value is the shown text and the new one is the raw key.
            if (oldText == string.Empty && text != string.Empty || oldText != string.Empty && text == string.Empty)
            {
                ApplyLayout();
            }
        }

        public void SetText(string text)
        {
            // Stores the raw key so OnLanguageChanged can translate it again, while the label
            // shows the localized result.
            _parameters.Text = text;
            _text.text = Systems.Get<LocalizationSystem>().Text(text);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        /// <summary>
        /// Translates the stored main text again for the new language; only the main label is
        /// redone here.
        /// </summary>
        void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            SetText(_parameters.Text);
        }

        /// <summary>
        /// Writes the sprite to both the Image and _parameters. Pass applyLayout as false when one
        /// ApplyLayout will follow several changes, as ApplyContent does.
        /// </summary>
        public void SetInlineIcon(Sprite icon, bool applyLayout = true)
        {
            _parameters.InlineIcon = _inlineIcon.sprite = icon;

            if (applyLayout)
                ApplyLayout();
        }

        public void SetIcon(Sprite icon, bool applyLayout = true)
        {
            _parameters.Icon = _icon.sprite = icon;

            if (applyLayout)
                ApplyLayout();
        }

        /// <summary>
        /// The icon setters skip layout here because ApplyParameters runs ApplyLayout afterwards.
        /// </summary>
        void ApplyContent(string text, Sprite icon, string inlineText, Sprite inlineIcon)
        {
            SetText(text);
            SetIcon(icon, false);
            SetInlineText(inlineText);
            SetInlineIcon(inlineIcon, false);
        }

        private void ApplyType(ButtonTypeConfig type)
        {
            if (type == null)
            {
                Debug.LogError($"Attempting to Apply Type but it is null. Check {gameObject.name} prefab.", gameObject);
            }
            // The widget rect and the content container both take the full button size, and the
            // layout element's preferred size matches it so that layout groups agree.
            rectTransform.sizeDelta = _buttonContainer.sizeDelta = type.ButtonSize;

            _inlineContainerLayoutElement.preferredHeight = type.InlineHeight;
            _layoutElement.preferredWidth = type.ButtonSize.x;
            _layoutElement.preferredHeight = type.ButtonSize.y;
            // Only the bottom offset changes; the left offset keeps its current x.
            _inlineContentRectTransform.offsetMin = new Vector2(_inlineContentRectTransform.offsetMin.x, type.InlineBottomMargin);

            // The offset is half of the button height minus the icon width. With ButtonSize.y 80
            // and IconSize.x 40 the offset is 20, and the icon container's preferred width becomes
            // 40 + 20 = 60.
            float offset = (type.ButtonSize.y - type.IconSize.x) / 2.0f;
            _iconRectTransform.sizeDelta = type.IconSize;
            _iconRectTransform.anchoredPosition = new Vector2(offset, 0.0f);
            _iconContainerLayoutElement.preferredWidth = _iconRectTransform.sizeDelta.x + _iconRectTransform.anchoredPosition.x;

            _inlineIconRectTransform.sizeDelta = type.InlineIconSize;

            _text.fontSize = type.TextSize;
            _text.font = type.TextFont;
            _inlineText.fontSize = type.InlineTextSize;
            _inlineText.font = type.InlineTextFont;

            // Shifts the content horizontally by ContentLeftOffset and keeps its vertical
            // position.
            _buttonContainer.anchoredPosition = new Vector2(type.ContentLeftOffset, _buttonContainer.anchoredPosition.y);
        }

        // Set button to normal colours
        void ApplyStyle(ButtonStyleConfig style)
        {
            _buttonBackground.sprite = style.ButtonImage;
            // A missing colour reference falls back to white, here and for the decoration.
            _buttonBackground.color = style.ButtonImageColor != null ? style.ButtonImageColor.Value : Color.white;

            _decoration.sprite = style.ButtonDecoration;
            _decoration.color = style.ButtonDecorationColor != null ? style.ButtonDecorationColor.Value : Color.white;

            // Hands the pressed and disabled sprites to the Button's sprite state; the normal
            // sprite is set on the background Image above.
            _button.spriteState = new SpriteState()
            {
                pressedSprite = style.ButtonImagePressed,
                disabledSprite = style.ButtonImageDisabled
            };
        }

        // Active state changed
        void ApplyState(ButtonStyleConfig style)
        {
            // Each sprite and colour is chosen by the Button's current interactable flag, and null
            // style colours fall back to white.
            _buttonBackground.sprite = _button.interactable ? style.ButtonImage : style.ButtonImageDisabled;

            Color disabledBackgroundColor =
                style.ButtonImageDisabledColor != null ? style.ButtonImageDisabledColor.Value : Color.white;
            Color normalBackgroundColor = style.ButtonImageColor != null ? style.ButtonImageColor.Value : Color.white;
            _buttonBackground.color = _button.interactable ? normalBackgroundColor : disabledBackgroundColor;

            Color normalIconColor = style.IconColor != null ? style.IconColor.Value : Color.white;
            // While the button is interactable, the inline icon takes the style's TextColor, not
            // its IconColor.
            Color normalInlineIconColor = style.TextColor != null ? style.TextColor.Value : Color.white;
            // When disabled, both icons take the icon colour of the disabled state asset.
            _icon.color = _button.interactable ? normalIconColor : _disabledState.IconColor.Value;
            _inlineIcon.color = _button.interactable ? normalInlineIconColor : _disabledState.IconColor.Value;

            // Text colours come only from the state assets, never from the style, and both text
            // components share the same colour.
            Color textColor = _button.interactable ? _normalState.TextColor.Value : _disabledState.TextColor.Value;
            _inlineText.color = _text.color = textColor;

            // Only the decoration sprite changes here; its colour stays as ApplyStyle set it.
            _decoration.sprite = _button.interactable ? style.ButtonDecoration : _disabledState.Decoration;
        }

        private void ApplyLayout()
        {
            // Text that is empty or exactly "|" hides the main content container.
            _contentContainer.gameObject.SetActive(_text.text != string.Empty && _text.text != "|");
            _iconContainer.gameObject.SetActive(_icon.sprite != null);
            // The inline background is shown only when there is no main icon.
            _inlineBackground.enabled = _icon.sprite == null;

            // While the inline row is active, the main text anchors lower-centre; otherwise it
            // anchors middle-centre.
            _text.alignment = InlineActive ? TextAnchor.LowerCenter : TextAnchor.MiddleCenter;

            _inlineIconContainer.gameObject.SetActive(_inlineIcon.sprite != null);
            _inlineContainer.SetActive(InlineActive);
        }

        /// <summary>
        /// True when an inline icon is set, or when the inline text is neither empty nor "|", since
        /// &amp;&amp; binds before ||.
        /// </summary>
        private bool InlineActive => _inlineIcon.sprite != null || _inlineText.text != string.Empty && _inlineText.text != "|";
    }
}
