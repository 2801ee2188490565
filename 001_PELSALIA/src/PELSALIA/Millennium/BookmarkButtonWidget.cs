/*
 * A button that opens a bookmark dialog for its coordinates, choosing the edit or create dialog by
 * whether BookmarksController already has a bookmark there. Its visual state comes from a style
 * config. ApplyParameters stores the model style and then sets Interactable. Interactable repaints
 * with the model style or with _disableStyle without overwriting the model, so re-enabling
 * restores the original look. Pointer down and up swap between the style's pressed and normal
 * colors, but only while interactable. The click sound comes from the most recently applied style.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Millenium.UI.Widgets;
    using ElroRia.Millenium.UI.Widgets.Dialogs;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    
    [Serializable]
    public class BookmarkButtonParameters : ButtonWidgetBaseParameters
    {
        public DefaultButtonStyleConfig Style;
        public WorldMapCoordinates Coordinates;
        public bool Enabled = true;
        public bool Visible = true;


        /// <summary>
        /// Copies the listed fields one by one into a new instance. Assignment copies references,
        /// so referenced objects such as Style and Action are shared with the source.
        /// </summary>
        public BookmarkButtonParameters Clone()
        {
            var clone = new BookmarkButtonParameters()
            {
                Style = Style,
                Coordinates = Coordinates,
                LocId = LocId,
                LocalizedText = LocalizedText,
                Enabled = Enabled,
                Visible = Visible,
                Action = Action
            };

            return clone;
        }
    }

    [Serializable]
    public class BookmarkButtonSlotContent : ButtonSlotContentBase
    {
        public BookmarkButtonParameters Parameters = new BookmarkButtonParameters();
    }

    public class BookmarkButtonWidget : ButtonWidgetBase<BookmarkButtonParameters>, IPointerDownHandler, IPointerUpHandler, HasAction, HasButton
    {
        [SerializeField] private Image _fill;
        [SerializeField] private Image _shadow;
        [SerializeField] private Image _decoration;
        [SerializeField] private Image _border;
        [SerializeField] private DefaultButtonStyleConfig _disableStyle;
        [SerializeField] private AssetReference _createBookmarkDialog;
        [SerializeField] private AssetReference _editBookmarkDialog;

        private AudioAsset _clickSoundOverride;
        
        /// <summary>
        /// Sound priority runs from the override set by the last ApplyStyleConfig call, to the
        /// model style's sound, to the base _clickSound. Nothing plays if all three are null.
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
                Systems.Get<DynamicAudioSystem>().Play(clickSound);
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            ApplyParameters(Model);
            SetAction(Model.Action);
        }

        public override void Dispose()
        {
            _clickSoundOverride = null;
            base.Dispose();
        }

        /// <summary>
        /// The style's ClickSound always replaces the override, even when null, so a style without
        /// a sound falls back to the model style's sound. Passing saveToModel false keeps
        /// Model.Style unchanged when the disabled look is applied.
        /// </summary>
        private void ApplyStyleConfig(DefaultButtonStyleConfig style, bool saveToModel = true)
        {
            _decoration.color = style.ButtonDecorationColor.Value;
            _fill.color = style.ButtonFillColor.Value;
            _border.color = style.ButtonBorderColor.Value;
            _clickSoundOverride = style.ClickSound;
            if (saveToModel)
                Model.Style = style;
        }
        
        /// <summary>
        /// Pressed or normal colors left unset in a style keep the image's current color instead of
        /// failing.
        /// </summary>
        private void SetNonNullColor(Image image, ColorReference colorReference)
        {
            if (colorReference != null)
                image.color = colorReference.Value;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A non-interactable press gets only the disabled style's sound, if any, and no color
            // change.
            if (!Interactable)
            {
                if (_disableStyle.ClickSound != null)
                    Systems.Get<DynamicAudioSystem>().Play(_disableStyle.ClickSound);
                return;
            }
            
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationPressedColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillPressedColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderPressedColor);
        }
        
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable)
                return;
            
            SetNonNullColor(_decoration, Model.Style.ButtonDecorationColor);
            SetNonNullColor(_fill, Model.Style.ButtonFillColor);
            SetNonNullColor(_border, Model.Style.ButtonBorderColor);
        }

        public override bool Interactable
        {
            set
            {
                base.Interactable = value;
                // The style here is not saved to the model. Toggling false and then true returns
                // to Model.Style rather than staying on _disableStyle.
                ApplyStyleConfig(value ? Model.Style : _disableStyle, false);
            }
        }

        public override void ApplyParameters(BookmarkButtonParameters parameters)
        {
            base.ApplyParameters(parameters);

            // Order matters: the model style is applied and saved first, then Interactable
            // repaints with either that style or the disabled style.
            Visible = parameters.Visible;
            ApplyStyleConfig(parameters.Style);
            Interactable = parameters.Enabled;
        }

        protected override IPromise OnDataChanged()
        {
            if (Model != null)
            {
                ApplyParameters(Model);
            }
            else
            {
                // A cleared model hides the button instead of applying parameters.
                Visible = false;
            }
            
            return base.OnDataChanged();
        }

        protected override void OnClick()
        {
            // Any non-null result from HasBookmark counts as an existing bookmark and selects the
            // edit dialog. Both dialogs receive the same BookmarkDialogParameters built from
            // Model.Coordinates.
            var bookmark = Systems.Get<WorldMapSystem>().BookmarksController.HasBookmark(Model.Coordinates);
            var dialogName = bookmark != null ? _editBookmarkDialog : _createBookmarkDialog;
            
            EventsManager.SendEvent(new OpenDialog().Set(dialogName.AssetName, new BookmarkDialogParameters(Model.Coordinates)));
            base.OnClick();
        }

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
            return this.GetComponent<Button>();
        }
    }
}
