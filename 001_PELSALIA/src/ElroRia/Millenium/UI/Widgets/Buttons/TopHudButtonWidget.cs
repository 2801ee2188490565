/*
 * A top HUD button that shows a localized title, colors, an optional icon and an inline quantity
 * taken from a ResourceModel. InitializeData applies the model. AddListeners subscribes the widget
 * as an observer of that ResourceModel and to language changes, and the two handlers refresh the
 * inline quantity or the texts. RemoveListeners undoes both subscriptions.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.UI.Widgets.Buttons
{
    public class TopHudButtonWidget : ButtonWidgetBase<TopHudButtonParameters>, IObserver<ResourceModel>
    {
        [SerializeField, SerializedInterface(typeof(IStyledTextComponent))]
        protected UnityEngine.Object _titleText;
        
        [SerializeField, SerializedInterface(typeof(IStyledTextComponent))]
        protected UnityEngine.Object _inlineText;

        [SerializeField]
        protected Image _background;

        [SerializeField]
        protected Image _optionalIcon;

        protected override IPromise InitializeData()
        {
            UpdateText();
            ((IStyledTextComponent)_titleText).Color = Model.TitleTextColor.Value;
            
            _background.color = Model.BackgroundColor.Value;

            _optionalIcon.sprite = Model.IconSprite;
            // The icon's GameObject is hidden whenever no sprite is given.
            _optionalIcon.gameObject.SetActive(Model.IconSprite != null);

            SetInlineText(Model.ResourceModel.CurrentValue.ToQuantityString());
            SetAction(Model.Action);

            return base.InitializeData();
        }

        public void SetInlineText(string newText)
        {
            ((IStyledTextComponent)_inlineText).Text = newText;
        }

        public void OnObservableChanged(ResourceModel observedObject)
        {
            // Matches by possessed stat id, then reads the value from the model's own
            // ResourceModel rather than from the notifying instance.
            if(observedObject.PossessedStat.Id == Model.ResourceModel.PossessedStat.Id)
                SetInlineText(Model.ResourceModel.CurrentValue.ToQuantityString());
        }
        
        protected override void AddListeners()
        {
            // Registers the widget as an observer before the base listeners are added.
            Model.ResourceModel.AddObserver(this);
            
            base.AddListeners();
            EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
        }
        
        protected override void RemoveListeners()
        {
            if (Model.ResourceModel != null)
            {
                Model.ResourceModel.RemoveObserver(this);
            }
            
            EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
            base.RemoveListeners();
        }
        
        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            UpdateText();
        }
        
        /// <summary>
        /// Uses the localization key when it converts to true, otherwise looks TitleText up in
        /// LocalizationSystem. The inline text is refreshed here too, so InitializeData sets it
        /// twice.
        /// </summary>
        private void UpdateText()
        {
            ((IStyledTextComponent)_titleText).Text = Model.TitleTextLocKey
                ? Model.TitleTextLocKey.Text() : Systems.Get<LocalizationSystem>().Text(Model.TitleText);
            SetInlineText(Model.ResourceModel.CurrentValue.ToQuantityString());
        }
    }
}
