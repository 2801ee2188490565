/*
 * Shows a label and value pair in two Unity UI Text fields, translating both through
 * LocalizationSystem at init, on data change and on every LanguageChangedEvent. Dispose blanks
 * both fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class TextValueLabel : Widget<TextValueLabelModel>
    {
        [SerializeField]
        protected Text Label;

        [SerializeField]
        protected Text Value;

        protected override IPromise InitializeData()
        {
            Label.text = Systems.Get<LocalizationSystem>().Text(Model.Text);
            // The value goes through the same localization lookup as the label rather than being
            // shown raw.
            Value.text = Systems.Get<LocalizationSystem>().Text(Model.Value);
            return Promise.Resolved();
        }

        public override void Dispose()
        {
            Label.text = string.Empty;
            Value.text = string.Empty;

            base.Dispose();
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

        protected override IPromise OnDataChanged()
        {
            // Base handling runs first, then both texts are translated again from the model.
            return base.OnDataChanged().Then(this.InitializeData);
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            Label.text = Systems.Get<LocalizationSystem>().Text(Model.Text);
            Value.text = Systems.Get<LocalizationSystem>().Text(Model.Value);
        }
    }
}
