/*
 * Drives a layered button (fill, border, decoration, shadow, icon, text and an optional inline
 * row) from DefaultButtonParameters. ApplyParameters sets visibility, saves the style into Model
 * and applies the size. It then sets Interactable, which recolours from Model.Style or the
 * disabled style without saving it, and finally fills in the text and icons. Pointer down and up
 * swap the layer colours between Model.Style's pressed and normal values. The click sound is
 * chosen from the style override first, then Model.Style, then the inspector; a null Model on data
 * change hides the widget.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public sealed class DefaultButtonWidget : ButtonWidgetBase<DefaultButtonParameters>, IPointerDownHandler,
        IPointerUpHandler, IHasText, HasAction, IHasSprite, HasButton
    {
        #region Inspector

        [SerializeField]
        private Image _fill;
        [SerializeField]
        private Image _shadow;
        [SerializeField]
        private Image _decoration;
        [SerializeField]
        private Image _border;
        [SerializeField, NotNull]
        [SerializedInterface(typeof(IStyledTextComponent))]
        private UnityEngine.Object _text;
        [SerializeField]
        private RectTransform _inlineContainer;
        [SerializeField]
        private Image _inlineIcon;
        [SerializeField, SerializedInterface(typeof(IStyledTextComponent))]
        private UnityEngine.Object _inlineText;
        [SerializeField]
        private DefaultButtonStyleConfig _disableStyle;
        [SerializeField]
        private ImageMoonshots _icon;

        #endregion

        private LayoutElement _layoutElement;
        /// <summary>
        /// Taken from each applied style's ClickSound, including the disabled style's, and cleared
        /// on Dispose.
        /// </summary>
        private AudioAsset _clickSoundOverride;

        protected override void Awake()
        {
            base.Awake();
            _layoutElement = GetComponent<LayoutElement>();
        }

        /// <summary>
        /// Priority is the override from the last applied style, then Model.Style's sound, then the
        /// inspector sound; nothing plays if all three are null.
        /// </summary>
        protected override void PlayClickSound()
        {
            var audioAsset = _clickSound;
            if (_clickSoundOverride != null)
                audioAsset = _clickSoundOverride;
            else if (Model.Style != null && Model.Style.ClickSound != null)
                audioAsset = Model.Style.ClickSound;

            if (audioAsset != null)
                Systems.Get<DynamicAudioSystem>().Play(audioAsset, false, null, false);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            ApplyParameters(Model);
        }

        public override void Dispose()
        {
            _clickSoundOverride = null;
            base.Dispose();
        }

        private void ApplyOptional(DefaultButtonParameters parameters)
        {
            // The localization key wins over the plain text, and SetText translates whichever one
            // is chosen.
            SetText(parameters.LocId != null ? parameters.LocId.Key : parameters.LocalizedText);
            SetInlineIcon(parameters.OptionalInlineIcon);
            SetInlineText(parameters.OptionalInlineText);
            SetIcon(parameters.Icon, parameters.IconColor, parameters.IconSize);
            // Keeps Model's key in step with the label shown, so OnLanguageChanged and
            // LocalizationKey read the same key.
            Model.LocId = parameters.LocId;
        }

        /// <summary>
        /// All three normal colour references are read without null checks, so a style must set
        /// them.
        /// </summary>
        public void ApplyStyleConfig(DefaultButtonStyleConfig style, bool saveToModel = true)
        {
            _decoration.color = style.ButtonDecorationColor.Value;
            _fill.color = style.ButtonFillColor.Value;
            _border.color = style.ButtonBorderColor.Value;
            _clickSoundOverride = style.ClickSound;

            // Passing false keeps Model.Style as the normal style, which the Interactable setter
            // restores when the button is re-enabled.
            if (saveToModel)
                Model.Style = style;
        }

        private void ApplySizeConfig(DefaultButtonSizeConfig size)
        {
            // Expanding stretches the anchors over the whole parent, zeroes sizeDelta and turns
            // off the layout element, so the button fills its parent. Otherwise the size is fixed,
            // for example 200 by 60 in both sizeDelta and the layout element's preferred size.
            if (size.Expanding)
            {
                rectTransform.anchorMax = new Vector2(1f, 1f);
                rectTransform.anchorMin = Vector2.zero;
                _layoutElement.enabled = false;
            }
            else
            {
                _layoutElement.enabled = true;
                _layoutElement.preferredHeight = size.ButtonHeight;
                _layoutElement.preferredWidth = size.ButtonWidth;
            }

            rectTransform.sizeDelta = size.Expanding ? Vector2.zero : new Vector2(size.ButtonWidth, size.ButtonHeight);
            _fill.sprite = size.Fill;
            _shadow.sprite = size.Shadow;
            _decoration.sprite = size.Decoration;
            _border.sprite = size.Border;
            _shadow.enabled = size.UseDropShadow;
            // When the shadow is not used, it is both disabled and made clear.
            _shadow.color = size.UseDropShadow ? Color.white : Color.clear;
            ((IStyledTextComponent)_text).FontSize = size.TitleTextFontSize;
        }

        /// <summary>
        /// Leaves the image colour unchanged when the reference is null.
        /// </summary>
        private static void SetNonNullColor(Image image, ColorReference colorReference)
        {
            if (colorReference != null)
            {
                image.color = colorReference.Value;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A disabled button only plays the disabled style's sound and keeps its colours.
            if (!Interactable)
            {
                if (_disableStyle.ClickSound != null)
                {
                    Systems.Get<DynamicAudioSystem>().Play(_disableStyle.ClickSound, false, null, false);
                }
                return;
            }
            // Pressed colours come from Model.Style, which must be set; a null pressed colour
            // keeps the current colour.
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationPressedColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillPressedColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderPressedColor);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }
            // Restores Model.Style's normal colours on release.
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderColor);
        }

        public override bool Interactable
        {
            set
            {
                base.Interactable = value;
                // A disabled button shows _disableStyle and an enabled one shows Model.Style.
                // Neither is saved into Model, and the click sound override follows the chosen
                // style.
                ApplyStyleConfig(value ? Model.Style : _disableStyle, false);
            }
        }

        public override void ApplyParameters(DefaultButtonParameters parameters)
        {
            // Order matters here: Model.Style must be saved before Interactable reads it, and the
            // size must be applied before SetIcon in ApplyOptional measures the rect.
            base.ApplyParameters(parameters);

            Visible = parameters.Visible;
            ApplyStyleConfig(parameters.Style);
            ApplySizeConfig(parameters.Size);
            Interactable = parameters.Enabled;
            // The callback comes from Model, not from the parameters argument.
            SetAction(Model.Action);
            ApplyOptional(parameters);

        }

        /// <summary>
        /// Only -1 skips explicit sizing: 32 gives a 32 by 32 icon and 0 gives a 0 by 0 one. At -1,
        /// an expanding button with IconSizeFactor above 0 scales the icon from its own rect, so
        /// 300 by 100 times 0.5 gives 150 by 50; otherwise the size stays unchanged.
        /// </summary>
        public void SetIcon(Sprite newIcon, ColorReference newIconColor = null, int newIconSize = -1)
        {
            // A null sprite hides the icon object and keeps its old sprite and colour.
            _icon.gameObject.SetActive(newIcon != null);

            if (newIcon != null)
            {
                _icon.sprite = newIcon;
                _icon.color = newIconColor == null ? Color.white : newIconColor.Value;
            }

            if (newIconSize != -1)
            {
                _icon.GetComponent<RectTransform>().sizeDelta = new Vector2(newIconSize, newIconSize);
            }
            else if (Model.Size.Expanding && Model.IconSizeFactor > 0)
            {
                _icon.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().rect.size * Model.IconSizeFactor;
            }
        }

        private static string LocalizeText(string text)
        {
            // Outside play mode the text is returned as given, without going through the
            // localization system.
            return Application.isPlaying ? Systems.Get<LocalizationSystem>().Text(text) : text;
        }

        /// <summary>
        /// Null or empty text hides the text component.
        /// </summary>
        public void SetText(string newText)
        {
            ((IStyledTextComponent)_text).Active = !string.IsNullOrEmpty(newText);
            ((IStyledTextComponent)_text).Text = LocalizeText(newText);
        }

        /// <summary>
        /// The key translates the text with the format arguments. The result is not stored in
        /// Model, so a language change shows Model's label again.
        /// </summary>
        public void SetText(LocalizationKey key, params object[] args)
        {
            var text = key.Text(args);
            ((IStyledTextComponent)_text).Active = !string.IsNullOrEmpty(text);
            ((IStyledTextComponent)_text).Text = text;
        }

        /// <summary>
        /// Does nothing when no inline icon Image is assigned; the inline container's visibility is
        /// left to SetInlineText.
        /// </summary>
        public void SetInlineIcon(Sprite newIcon)
        {
            if (_inlineIcon != null)
            {
                _inlineIcon.gameObject.SetActive(newIcon != null);
                _inlineIcon.sprite = newIcon;
            }
        }

        public void SetInlineText(string newInlineText)
        {
            if (_inlineText != null)
            {
                // Inline text also drives the inline container: with no text, the container is
                // hidden and the text is cleared.
                var hasInlineText = !string.IsNullOrEmpty(newInlineText);
                ((IStyledTextComponent)_inlineText).Active = hasInlineText;
                _inlineContainer.gameObject.SetActive(hasInlineText);
                ((IStyledTextComponent)_inlineText).Text = hasInlineText ? LocalizeText(newInlineText) : string.Empty;
            }
        }

        protected override IPromise OnDataChanged()
        {
            // Null data hides the widget instead of applying anything.
            if (Model != null)
            {
                ApplyParameters(Model);
            }
            else
            {
                Visible = false;
            }
            return base.OnDataChanged();
        }

        public LocalizationKey LocalizationKey => Model.LocId;

        public Sprite Sprite => Model.Icon;

        /// <summary>
        /// Listeners added here go straight to onClick and run beside OnClick rather than through
        /// it; the base InitializeData clears them.
        /// </summary>
        public void AddAction(UnityAction additionalAction)
        {
            _button.onClick.AddListener(additionalAction);
        }

        public void RemoveAction(UnityAction actionToRemove)
        {
            _button.onClick.RemoveListener(actionToRemove);
        }

        public Button GetButton()
        {
            return GetComponent<Button>();
        }

        public Image GetBorderImage()
        {
            return _border;
        }

        public Image GetFillerImage()
        {
            return _fill;
        }

        public Image GetIconImage()
        {
            return _icon;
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

        void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            // Translates the label again from Model's key, or from its plain text when no key is
            // set.
            SetText(Model.LocId != null ? Model.LocId.Key : Model.LocalizedText);
        }
    }
}
