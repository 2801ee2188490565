/*
 * A button widget whose text, icon, click sound, colours and padding come from
 * ExpandingButtonParameters. ApplyParameters sets the content, then the optional type (text style)
 * and style (background sprites), then ApplyLayout. ApplyLayout hides empty text or a missing
 * icon, sizes the hit box and positions the icon. Setting Interactable recolours the button for
 * its enabled or disabled state. A language change re-resolves the text from the model. A
 * click-sound override taken from the parameters lasts until Dispose.
 */
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class ExpandingButton : ButtonWidgetBase<ExpandingButtonParameters>, IHasText, IHasSprite, HasButton
    {
        [SerializeField]
        protected Image _icon;

        // Button Container
        [SerializeField]
        private Image _buttonBackground;
        [SerializeField]
        private HorizontalOrVerticalLayoutGroup _buttonLayoutGroup;

        [SerializeField]
        private RectTransform _iconRectTransform;
        [SerializeField]
        private RectTransform _iconContainer;
        [SerializeField]
        private RectTransform _hitBox;

        [SerializedInterface(typeof(IStyledTextComponent))]
        [SerializeField]
        private UnityEngine.Object _text;

        // States
        [SerializeField]
        private ButtonStateConfig _disabledState;

        /// <summary>
        /// The last applied parameters. The Interactable setter and ApplyIconSize read them, so
        /// ApplyParameters must run before Interactable is assigned.
        /// </summary>
        private ExpandingButtonParameters _parameters;
        /// <summary>
        /// Set only by SetAudioAsset with a non-null asset and cleared in Dispose. Parameters
        /// without audio therefore keep an earlier override.
        /// </summary>
        private AudioAsset _clickSoundOverride;

        /// <summary>
        /// The override takes precedence over the serialized sound. Nothing plays when both are
        /// null.
        /// </summary>
        protected override void PlayClickSound()
        {
            AudioAsset voiceOrg = _clickSoundOverride ?? _clickSound;
            if (voiceOrg != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(voiceOrg);
            }
        }

        /// <summary>
        /// Interactable is forced true after the parameters are applied, which reruns ApplyState,
        /// and then the model's action is attached.
        /// </summary>
        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            Interactable = true;
            SetAction(Model.Action);

            return base.InitializeData();
        }

        public override void Dispose()
        {
            _clickSoundOverride = null;
            base.Dispose();
        }

        public override void ApplyParameters(ExpandingButtonParameters parameters)
        {
            base.ApplyParameters(parameters); // apply base parameters first to have visibility

            _parameters = parameters;

            ApplyContent(parameters.LocId, parameters.Text, parameters.Icon, parameters.audioAsset);
            if (parameters.Type != null)
            {
                ApplyType(parameters.Type);
            }
            if (parameters.Style != null)
            {
                ApplyStyle(parameters.Style);
            }
            ApplyLayout();

            // Reassigning the button's current flag runs ApplyState with the style just stored, so
            // colours match the new parameters.
            Interactable = _button.interactable;
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // prevents changing text without notifying the button
            this.Listeners().Add<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Called with applyLayout false, so text visibility, padding and icon size are not
        /// recomputed on a language change.
        /// </summary>
        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            SetText(Model.LocId, Model.Text, false);
        }

        public override bool Interactable
        {
            set
            {
                base.Interactable = value;
                ApplyState(_parameters.Style);
            }
        }

        /// <summary>
        /// A non-null key wins, and the raw text is used only when the key is null.
        /// </summary>
        public void SetText(LocalizationKey textKey, string text, bool applyLayout = true)
        {
            var newText = textKey == null ? text : textKey.Text();
            ((IStyledTextComponent)_text).Text = newText;

            if (applyLayout)
                ApplyLayout();
        }

        /// <summary>
        /// A null asset leaves any existing override in place.
        /// </summary>
        public void SetAudioAsset(AudioAsset audioAsset, bool applyLayout = true)
        {
            if (audioAsset != null)
            {
                _clickSoundOverride = audioAsset;
            }

            if (applyLayout)
                ApplyLayout();
        }

        public void SetIcon(Sprite icon, bool applyLayout = true)
        {
            _icon.sprite = icon;

            if (applyLayout)
                ApplyLayout();
        }

        public void SetIconColor(ColorReference color)
        {
            _icon.color = color.Value;
        }

        public LocalizationKey LocalizationKey => Model.LocId;

        public Sprite Sprite => _icon.sprite;

        private void ApplyContent(LocalizationKey textKey, string text, Sprite icon, AudioAsset audioAsset)
        {
            SetText(textKey, text, false);
            SetIcon(icon, false);
            if (audioAsset != null)
            {
                SetAudioAsset(audioAsset, false);
            }
        }

        /// <summary>
        /// Only the text style is taken from the type here. Icon size and margins are read later by
        /// ApplyIconSize.
        /// </summary>
        private void ApplyType(ExpandingButtonTypeConfig type)
        {
            if (type.TextStyle) ((IStyledTextComponent)_text).SetTextStyle(type.TextStyle);
        }

        /// <summary>
        /// Without a colour reference the background falls back to white. The pressed and disabled
        /// sprites go into the Unity Button's spriteState, which it uses for sprite-swap
        /// transitions.
        /// </summary>
        private void ApplyStyle(ButtonStyleConfig style)
        {
            // button backgorund
            if (_buttonBackground != null)
            {
                _buttonBackground.sprite = style.ButtonImage;
                _buttonBackground.color = (style.ButtonImageColor != null) ? style.ButtonImageColor.Value : Color.white;
            }

            _button.spriteState = new SpriteState
            {
                pressedSprite = style.ButtonImagePressed,
                disabledSprite = style.ButtonImageDisabled,
            };
        }

        /// <summary>
        /// A null style gives white icon and text when enabled. When disabled, colours always come
        /// from the serialized _disabledState.
        /// </summary>
        private void ApplyState(ButtonStyleConfig style)
        {
            if (_buttonBackground != null && style != null)
            {
                _buttonBackground.sprite = _button.interactable ? style.ButtonImage : style.ButtonImageDisabled;
            }

            var iconColor = (style != null && style.IconColor != null) ? style.IconColor.Value : Color.white;
            var textColor = (style != null && style.TextColor != null) ? style.TextColor.Value : Color.white;

            _icon.color = _button.interactable ? iconColor : _disabledState.IconColor.Value;
            ((IStyledTextComponent)_text).Color = _button.interactable ? textColor : _disabledState.TextColor.Value;
        }

        private void ApplyLayout()
        {
            // Text counts as absent when it is null, empty or exactly "|". The icon container is
            // shown only when a sprite is set.
            var text = ((IStyledTextComponent)_text).Text;
            ((IStyledTextComponent)_text).Active = !string.IsNullOrEmpty(text) && text != "|";
            _iconContainer.gameObject.SetActive(_icon.sprite != null);

            if (_hitBox != null)
            {
                // Left and bottom are negated so positive offsets grow the hit box outward.
                // Example: left 10 gives offsetMin.x -10, extending it 10 units past its left
                // anchor.
                _hitBox.offsetMin = new Vector2(-Model.HitBoxOffset.left, -Model.HitBoxOffset.bottom);
                _hitBox.offsetMax = new Vector2(Model.HitBoxOffset.right, Model.HitBoxOffset.top);
            }

            ApplyIconSize();
        }

        /// <summary>
        /// Two modes. If either dimension is zero or negative, the icon stretches to fill its
        /// container. The padding is then IconMarginIfTextEmpty only when the text is hidden; for
        /// example, margin 8 and no text gives 8 on every side. Otherwise the icon gets a fixed
        /// centred size, for example (48,48), with zero padding.
        /// </summary>
        private void ApplyIconSize()
        {
            if (_parameters.Type == null)
                return;

            // if type has icon sizes and it is enabled
            if (_parameters.Type.IconDimension.x <= 0 || _parameters.Type.IconDimension.y <= 0)
            {
                var textIsActive = ((IStyledTextComponent)_text).Active;
                var marginToApply = textIsActive ? 0 : _parameters.Type.IconMarginIfTextEmpty;
                _buttonLayoutGroup.padding = new RectOffset(marginToApply, marginToApply, marginToApply, marginToApply);

                _iconRectTransform.anchorMin = Vector2.zero;
                _iconRectTransform.anchorMax = Vector2.one;
                _iconRectTransform.offsetMin = Vector2.zero;
                _iconRectTransform.offsetMax = Vector2.zero;
            }
            else
            {
                _buttonLayoutGroup.padding = new RectOffset(0, 0, 0, 0);

                _iconRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                _iconRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                _iconRectTransform.sizeDelta = new Vector2(_parameters.Type.IconDimension.x, _parameters.Type.IconDimension.y);
            }

            // forced margins
            if (_parameters.Type.ForceMargin)
            {
                // ForceMargin overrides the padding chosen above in either mode.
                var marginToApply = _parameters.Type.Margin;
                _buttonLayoutGroup.padding = new RectOffset(marginToApply, marginToApply, marginToApply, marginToApply);
            }
        }

        /// <summary>
        /// After the base handling, InitializeData reruns, so parameters, interactability and
        /// action are reapplied from the new model.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            return base.OnDataChanged().Then(InitializeData);
        }

        /// <summary>
        /// Looks up the component on every call rather than returning the serialized _button.
        /// </summary>
        public Button GetButton()
        {
            return GetComponent<UnityEngine.UI.Button>();
        }
    }
}
