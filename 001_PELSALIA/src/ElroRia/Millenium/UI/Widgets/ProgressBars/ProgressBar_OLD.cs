/*
 * Keeps a single fill image in step with the model's normalized value; initialization pushes the
 * stored value to the image and resolves immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
    public class ProgressBar_OLD : Widget<ProgressBarParameters>
    {
        [SerializeField]
        private ImageMoonshots _fillBarValue;
        
        protected override IPromise InitializeData()
        {
            SetValue(Model.NormalizedValue);
            return Promise.Resolved();
        }
        
        /// <summary>
        /// Writes the model first and then the image, so both hold the same value.
        /// </summary>
        public void SetValue(float normalizedValue)
        {
            Model.NormalizedValue = normalizedValue;
            _fillBarValue.fillAmount = Model.NormalizedValue;
        }
    }
}
