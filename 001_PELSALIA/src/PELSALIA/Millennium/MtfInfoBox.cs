/*
 * Info box showing a localized info line and a conversion-rate line from MtfSystem's helper, with
 * a button that opens a dialog from _mtfUnobtaniumScreen. All setup happens in OnInitialized, and
 * InitializeData resolves immediately because nothing is spawned.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MtfInfoBox : Widget<MtfMilestoneProgressParameters>
    {
        [SerializeField] private AssetReference _mtfUnobtaniumScreen;
        [SerializeField, Localize] private LocalizationKey _infoKey;
        [SerializeField] private TextMoonshots _text;
        [SerializeField] private TextMoonshots _conversionText;
        [SerializeField] private Button _button;

        
        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }
        

        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateComponents();
        }
        
     

        private void UpdateComponents()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();
            var text = Systems.Get<LocalizationSystem>().Text(_infoKey);
            _text.text = text;
            // The helper is called with 0 as its argument.
            _conversionText.text = Systems.Get<MtfSystem>().Helper.GetConversionRateInfoLine(0);
            // The click listener is attached here, during OnInitialized.
            _button.onClick.AddListener(OpenInfoDialog);
        }
   
        protected void OpenInfoDialog()
        {
            // The dialog is identified by its asset name, and its parameters carry an empty
            // callback.
            EventsManager.SendEvent(new OpenDialog().Set(_mtfUnobtaniumScreen.AssetName, new DialogParameters( () => {} )));
        }
    }
}
