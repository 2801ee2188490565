/*
 * Drives the visuals and behaviour of a configurable HUD floating action button from a parameters
 * model. ApplyParameters is the central path: it is called on initialization and whenever the data
 * changes, and it pushes visibility, style colours, size and sprites, the enabled state, the
 * action, and the optional text and icons onto the serialized UI parts. The style applied last
 * also chooses the click sound, and the pointer handlers tint the parts with the style's pressed
 * colours while the button is held. Language change events re-resolve the label, using the
 * localization key stored on the model.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class HudFloatingActionButtonDefaultBase<T> : HudFloatingActionButtonBase<T>,
                                                      IPointerDownHandler,
                                                      IPointerUpHandler where T : FloatingActionButtonDefaultParameters, new()
    {
        [SerializeField] private Image                           _fill;
        [SerializeField] protected Image                         _shadow;
        [SerializeField] private Image                           _decoration;
        [SerializeField] private Image                           _border;
        [SerializeField] private Text                            _text;
        [SerializeField] private RectTransform                   _inlineContainer;
        [SerializeField] protected Image                         _inlineIcon;
        [SerializeField] private Text                            _inlineText;
        /// <summary>
        /// Style swapped in by the Interactable setter while the button is disabled; its click
        /// sound also plays on a pointer down while disabled.
        /// </summary>
        [SerializeField] private DefaultButtonStyleConfig        _disableStyle;
        [SerializeField] private ImageMoonshots                  _icon;
        /// <summary>
        /// Fetched in Awake; ApplySizeConfig dereferences it, so parameters must not be applied
        /// before Awake has run.
        /// </summary>
        private                  LayoutElement                   LayoutElement { get; set; }
        /// <summary>
        /// Set by every ApplyStyleConfig call, including the disabled style, so the click sound
        /// follows whichever style was applied most recently; cleared on Dispose.
        /// </summary>
        private                  AudioAsset                      _clickSoundOverride;
    
        protected override void Awake()
        {
            base.Awake();
            LayoutElement = this.GetComponent<LayoutElement>();
        }

        /// <summary>
        /// Sound priority is the last applied style's sound, then the model style's sound, then the
        /// inherited default; nothing plays if all three are null.
        /// </summary>
        protected override void PlayClickSound()
        {
            var clickSound = _clickSound;
            if (_clickSoundOverride != null)
            {
                clickSound = _clickSoundOverride;
            }
            else if (Model.Style != null && Model.Style.ClickSound != null)
            {
                clickSound = Model.Style.ClickSound;
            }

            if (clickSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(clickSound, false);
            }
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

        /// <summary>
        /// LocId takes precedence over LocalizedText. It is stored on the model so that
        /// OnLanguageChanged can pick the same source again later.
        /// </summary>
        private void ApplyOptional(FloatingActionButtonDefaultParameters parameters)
        {
            SetText(parameters.LocId != null ? parameters.LocId.Key : parameters.LocalizedText);
            SetInlineIcon(parameters.OptionalInlineIcon);
            SetInlineText(parameters.OptionalInlineText);
            SetIcon(parameters.Icon, parameters.IconColor, parameters.IconSize);
            Model.LocId = parameters.LocId;
        }

        /// <summary>
        /// Pass saveToModel false for temporary looks such as the disabled style, so Model.Style
        /// keeps the real style for when the button is re-enabled.
        /// </summary>
        public void ApplyStyleConfig(DefaultButtonStyleConfig style, bool saveToModel = true)
        {
            _decoration.color = style.ButtonDecorationColor.Value;
            _fill.color       = style.ButtonFillColor.Value;
            _border.color     = style.ButtonBorderColor.Value;
            _clickSoundOverride = style.ClickSound;
            if (saveToModel)
            {
                Model.Style = style;
            }
        }

        /// <summary>
        /// An expanding button anchors to the parent's full rect with a zero sizeDelta, so it fills
        /// the parent exactly and the layout element is switched off; otherwise the layout element
        /// and sizeDelta both take the configured width and height.
        /// </summary>
        private void ApplySizeConfig(DefaultButtonSizeConfig size)
        {
            if (size.Expanding)
            {
                rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
                rectTransform.anchorMin = Vector2.zero;
                LayoutElement.enabled = false;
            }
            else
            {
                LayoutElement.enabled = true;
                LayoutElement.preferredHeight = size.ButtonHeight;
                LayoutElement.preferredWidth = size.ButtonWidth;
            }
            rectTransform.sizeDelta = size.Expanding ? Vector2.zero : new Vector2(size.ButtonWidth, size.ButtonHeight);
            _fill.sprite = size.Fill;
            _shadow.sprite = size.Shadow;
            _decoration.sprite = size.Decoration;
            _border.sprite = size.Border;
            // The drop shadow is hidden by turning its colour transparent, not by deactivating the
            // object.
            _shadow.color = size.UseDropShadow ? Color.white : Color.clear;
            _text.fontSize = size.TitleTextFontSize;
        }

         /// <summary>
         /// A null colour reference leaves the image's current colour untouched, so a style without
         /// pressed colours shows no tint change.
         /// </summary>
         private void SetNonNullColor(Image image,ColorReference colorReference)
         {
            if (colorReference != null)
            {
                image.color = colorReference.Value;
            }
         }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A disabled button plays only the disabled style's sound and never tints.
            if (!Interactable)
            {
                if (_disableStyle.ClickSound != null)
                {
                    Systems.Get<DynamicAudioSystem>().Play(_disableStyle.ClickSound, false);
                }
                return;
            }
            
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationPressedColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillPressedColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderPressedColor);
        }

        /// <summary>
        /// Restores the normal style colours after the pressed tint; like OnPointerDown it reads
        /// Model.Style, which must be set while the button is interactable.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }
            
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderColor);
        }

        public override bool Interactable
        {
            set
            {
                base.Interactable = value;
                // Enabling re-applies the saved model style, and disabling applies _disableStyle.
                // Neither call overwrites Model.Style.
                ApplyStyleConfig(value ? Model.Style : _disableStyle,false);
            }
        }

        /// <summary>
        /// Order matters: ApplyStyleConfig saves parameters.Style to the model before the
        /// Interactable setter reads Model.Style back.
        /// </summary>
        public override void ApplyParameters(T parameters)
        {
            base.ApplyParameters(parameters);
            Visible = parameters.Visible;
            ApplyStyleConfig(parameters.Style);
            ApplySizeConfig(parameters.Size);
            Interactable = parameters.Enabled;
            SetAction(Model.Action);
            ApplyOptional(parameters);
        }

        /// <summary>
        /// A newIconSize of -1 keeps the icon's current size, and a null colour falls back to
        /// white. A null sprite hides the icon and leaves its previous sprite in place.
        /// </summary>
        public void SetIcon(Sprite newIcon, ColorReference newIconColor = null, int newIconSize = -1)
        {
            _icon.gameObject.SetActive(newIcon != null);
            if (newIcon != null)
            {
                _icon.sprite = newIcon;
                _icon.color = newIconColor == null ? Color.white : newIconColor.Value;
            }
            
            if (newIconSize != -1)
            {
                _icon.rectTransform.sizeDelta = new Vector2(newIconSize,newIconSize);
            }
        }
        
        /// <summary>
        /// Outside play mode the raw string is returned unchanged, so labels show their keys or
        /// plain text.
        /// </summary>
        protected string LocalizeText(string text)
        {
            return Application.isPlaying ? Systems.Get<LocalizationSystem>().Text(text) : text;
        }
        
        public void SetText(string newText)
        {
            // Only an exact string.Empty hides the label, whereas the LocalizationKey overload
            // below hides on null or empty.
            _text.gameObject.SetActive(newText != string.Empty);
            _text.text = LocalizeText(newText);
        }

        public void SetText(LocalizationKey key, params object[] args)
        {
            var text = key.Text(args);
            _text.gameObject.SetActive(!string.IsNullOrEmpty(text));
            _text.text = text;
        }
        
        public void SetInlineIcon(Sprite newIcon)
        {
            if (_inlineIcon != null)
            {
                _inlineIcon.gameObject.SetActive(newIcon != null);
                _inlineIcon.sprite = newIcon;
            }
        }
        
        /// <summary>
        /// When inline text is present the main label moves to lower centre to make room, and it
        /// returns to middle centre when the inline text is empty. _inlineContainer must be
        /// assigned whenever _inlineText is.
        /// </summary>
        public void SetInlineText(string newInlineText)
        {
            if (_inlineText != null)
            {
                var inlineTextEmpty = string.IsNullOrEmpty(newInlineText);
                _inlineText.gameObject.SetActive(!inlineTextEmpty);
                _inlineContainer.gameObject.SetActive(!inlineTextEmpty);
                _text.alignment = inlineTextEmpty ? TextAnchor.MiddleCenter : TextAnchor.LowerCenter;
                _inlineText.text = inlineTextEmpty ? string.Empty : LocalizeText(newInlineText);
            }
        }

        /// <summary>
        /// A null model hides the button instead of applying parameters.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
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

        /// <summary>
        /// Registers the language listener alongside the base listeners. RemoveListeners must
        /// mirror this so the handler does not outlive the button.
        /// </summary>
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

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            SetText(Model.LocId != null ? Model.LocId.Key : Model.LocalizedText);
        }
    }
}
