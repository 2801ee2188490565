/*
 * Top HUD button that shows a title and the current value of one stat. InitializeData sets the
 * title, the colors, the icon visibility, the value text and the click action, then defers to the
 * base. Listeners refresh the value when stats update and the title when the language changes, and
 * removing them clears every listener this widget registered.
 */
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.Buttons
{
    
    public class TopHudStatButtonWidget : ButtonWidgetBase<TopHudStatButtonParameters>
    {
        [SerializeField]
        [SerializedInterface(typeof(IStyledTextComponent))]
        protected Object _titleText;

        [SerializeField]
        [SerializedInterface(typeof(IStyledTextComponent))]
        protected Object _inlineText;

        [SerializeField]
        protected Image _background;

        [SerializeField]
        protected Image _optionalIcon;

        protected override IPromise InitializeData()
        {
            UpdateText();

            ((IStyledTextComponent) _titleText).Color = Model.TitleTextColor.Value;
            _background.color = Model.BackgroundColor.Value;
            _optionalIcon.gameObject.SetActive(Model.UseIcon);
            // Reads the stat's value straight from the stats system and formats it as a quantity
            // string.
            SetInlineText(Systems.Get<MillenniumStatsSystem>().GetStatById(Model.StatPosessedId).Value.ToQuantityString());
            SetAction(Model.Action);
            
            return base.InitializeData();
        }

        public void SetInlineText(string newText)
        {
            ((IStyledTextComponent) _inlineText).Text = newText;
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<StatsUpdatedEvent>(OnStatsUpdated)
                .Add<LanguageChangedEvent>(OnLanguageChanged);
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnStatsUpdated(StatsUpdatedEvent eventData)
        {
            // Uses the stats dictionary carried by the event rather than querying the system
            // again.
            SetInlineText(eventData.Stats[Model.StatPosessedId].Value.ToQuantityString());
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            ((IStyledTextComponent)_titleText).Text = Model.TitleTextLocKey ? Model.TitleTextLocKey.Text() : Systems.Get<LocalizationSystem>().Text(Model.TitleText);
            SetInlineText(Systems.Get<MillenniumStatsSystem>().GetStatById(Model.StatPosessedId).Value.ToQuantityString());
        }
    }
}
