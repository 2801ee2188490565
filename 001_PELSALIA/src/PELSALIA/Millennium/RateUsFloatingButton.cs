/*
 * Floating HUD action button that shows a localized label. The text comes from the model's LocId
 * key when one is set and from LocalizedText otherwise, and it is re-applied whenever the model
 * data or the language changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium;
using ElroRia.Millenium.UI;

namespace PELSALIA.Millennium
{
    public class RateUsFloatingButton : HudFloatingActionButtonBase<FloatingActionButtonBaseParameters>
    {
        [SerializeField]
        private StyledTextMeshProUgui _text = null;

        /// <summary>
        /// Reads Model directly, so a model must be set before initialization.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            ApplyParameters(Model);
            SetAction(Model.Action);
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

        public override void ApplyParameters(FloatingActionButtonBaseParameters parameters)
        {
            base.ApplyParameters(parameters);

            SetText(parameters.LocId != null ? parameters.LocId.Key : parameters.LocalizedText);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Removes every listener registered through this.Listeners(), not only the language
            // listener.
            this.Listeners().RemoveAll();
        }
        public void SetText(string text)
        {
            // Hides the label object for null or empty text; the text is still passed through
            // LocalizationSystem.Text.
            _text.gameObject.SetActive(!string.IsNullOrEmpty(text));
            _text.Text = Systems.Get<LocalizationSystem>().Text(text);
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            SetText(Model.LocId != null ? Model.LocId.Key : Model.LocalizedText);
        }
    }
}
