/*
 * A floating action button that shows progress as a filled icon. ApplyParameters either runs the
 * full base setup and styles the icon from the model, or, when UpdateOnlyValueAndText is set, only
 * updates the fill value and the text.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class ProgressButtonWidget : HudFloatingActionButtonDefaultBase<ProgressButtonParameters>
    {
        [SerializeField] private ImageMoonshots _progressIcon;

        public override void ApplyParameters(ProgressButtonParameters parameters)
        {
            if (parameters.UpdateOnlyValueAndText)
            {
                UpdateValueAndText(parameters);
                return;
            }
            
            base.ApplyParameters(parameters);

            // The icon sprite and color are replaced only when given, so earlier ones persist
            // otherwise.
            if (Model.ProgressIcon != null)
            {
                _progressIcon.sprite = Model.ProgressIcon;
            }

            if (Model.ProgressIconColor != null)
            {
                _progressIcon.ColorReference = Model.ProgressIconColor;
            }

            _progressIcon.type = Image.Type.Filled;
            _progressIcon.fillMethod = Model.FillMethod;
            
            SetValue(Model.Value);
        }
        
        private void UpdateValueAndText(ProgressButtonParameters parameters)
        {
            // Reads the value from the parameters passed in, since Model is not updated here.
            SetValue(parameters.Value);
            // A localization id takes priority, and its key is passed instead of the localized
            // text.
            SetText(parameters.LocId != null ? parameters.LocId.Key : parameters.LocalizedText);
        }
        
        public void SetValue(float value)
        {
            _progressIcon.fillAmount = value;
        }
    }
}
