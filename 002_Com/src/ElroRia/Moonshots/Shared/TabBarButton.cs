/*
 * A list entry that builds a tab button from five spawned widgets. InitializeData fills each
 * slot's parameters and spawns all five. OnInitialized then applies the model and the selection
 * visuals. A click invokes the model's action with its ItemId and raises selection, and
 * UpdateState switches the border, background, title style, icon colour, width and title
 * visibility between their active and inactive variants.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class TabBarButtonParameters : ItemAndActionParameters
    {
        /// <summary>
        /// Contains the path to the image, if Empty - is hidden
        /// </summary>
        public string IconSprite = string.Empty;

        /// <summary>
        /// Title appears if button is active
        /// </summary>
        public string TitleText = string.Empty;

        /// <summary>
        /// Copied to the button's Interactable on every ApplyParameters; false leaves the tab shown
        /// but not clickable.
        /// </summary>
        public bool IsEnabled = true;
    }

    public class TabBarButton : ListEntry<TabBarButtonParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Border;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;


        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        [SerializeField]
        private Sprite _borderSprite;

        [SerializeField]
        private Sprite _borderSpriteActive;

        [SerializeField]
        private ColorReference _borderColor;

        [SerializeField]
        private ColorReference _borderColorActive;

        [SerializeField]
        private ColorReference _backgroundColor;

        [SerializeField]
        private ColorReference _backgroundColorActive;

        [SerializeField]
        private TextStyleConfig _tabTitleActive;

        [SerializeField]
        private TextStyleConfig _tabTitleInactive;

        [SerializeField]
        private ColorReference _iconColor;

        [SerializeField]
        private ColorReference _iconColorActive;

        [SerializeField]
        private LayoutElement _layoutElement;

        [SerializeField]
        private float _defaultPrefferedWidth = 350;

        [SerializeField]
        private float _selectedPrefferedWidth = 500;

        protected override IPromise InitializeData()
        {
            // The slot parameters are filled before they are passed to the spawn calls below, so
            // the spawned widgets receive them.
            Button.Parameters.Action = OnTabClicked;     
            Border.Parameters.ImageType = Image.Type.Sliced;
            Background.Parameters.ImageType = Image.Type.Sliced;
            Background.Parameters.FillCenter = true;
            Icon.Parameters.SpriteId = Model.IconSprite;
            Title.Parameters.Text = Model.TitleText;

            // Resolves once all five spawn calls have finished.
            return Promise.All(
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(Border, Border.Parameters),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(Icon, Icon.Parameters)
                );      
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Uses As<...>() on the spawned widgets, so it can only run after initialization; the
            // current Model is re-applied to itself.
            ApplyParameters(Model);
            UpdateState();
        }

        public override void ApplyParameters(TabBarButtonParameters parameters)
        {
            Model = parameters;
            // The assignment sets Visible and also serves as the condition, so an empty IconSprite
            // hides the icon and skips SetSprite.
            if(Icon.As<ImageWidget>().Visible = !string.IsNullOrEmpty(Model.IconSprite))
            {
                Icon.As<ImageWidget>().SetSprite(Model.IconSprite);
            }
            
            // Keeps the slot parameters in step with the text shown.
            Title.Parameters.Text = Model.TitleText;
            Title.As<LabelWidget>().SetText(Title.Parameters.Text);

            Button.As<ExpandingButton>().Interactable = Model.IsEnabled;
        }
       
        public void OnTabClicked()
        {
            // A null Action is skipped; selection is still raised afterwards.
            Model.Action?.Invoke(Model.ItemId);
            RaiseSelected();
        }

        public void SetTitle(LocalizationKey localizedText)
        {
            // Leaves Title.Parameters.Text unchanged, so the next ApplyParameters puts
            // Model.TitleText back.
            Title.As<LabelWidget>().SetText(localizedText);
        }

        protected override void UpdateState()
        {
            base.UpdateState();
            Border.As<ImageWidget>().SetSprite(IsSelected ? _borderSpriteActive : _borderSprite);
            Border.As<ImageWidget>().SetColor(IsSelected ? _borderColorActive : _borderColor);
            Background.As<ImageWidget>().SetColor(IsSelected ? _backgroundColorActive : _backgroundColor);
            Title.As<LabelWidget>().SetTextStyle(IsSelected ? _tabTitleActive : _tabTitleInactive);
            Icon.As<ImageWidget>().SetColor(IsSelected ? _iconColorActive : _iconColor);
            // The tab is 500 wide when selected and 350 otherwise, with the defaults.
            _layoutElement.preferredWidth = IsSelected ? _selectedPrefferedWidth : _defaultPrefferedWidth;
            Title.As<LabelWidget>().Visible = IsSelected;          

        }
    }

}
