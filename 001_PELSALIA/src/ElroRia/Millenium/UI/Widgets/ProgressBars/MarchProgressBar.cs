/*
 * Shows a march countdown whose slider and remaining-time text come from a
 * MarchProgressBarParameters model. Setup seeds the slider and a local seconds counter from the
 * model on initialization and on every data change. A per-tick update registered with
 * UpdatesManager then advances both by the frame time until listeners are removed.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
    public class MarchProgressBar : Widget<MarchProgressBarParameters>
    {
        [SerializeField,] private Text _descriptionText;
        [SerializeField,] private Text _remainingTimeText;
        [SerializeField,] private Slider _progressBar;

        /// <summary>
        /// Local copy of the seconds left, counted down each tick so the model itself is not
        /// modified.
        /// </summary>
        public float _timeRemaining;

        protected override IPromise InitializeData()
        {
            Setup();

            return Promise.Resolved();
        }

        private void Setup()
        {
            if (Model != null)
            {
                _remainingTimeText.text = Model.TimeRemaining.ToTimeString();
                _progressBar.maxValue = Model.TotalTime;
                // Value is elapsed time: TotalTime 300 with 120 remaining gives 180 of 300.
                _progressBar.value = Model.TotalTime - Model.TimeRemaining;
                _timeRemaining = Model.TimeRemaining;
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            UpdatesManager.AddUpdate(UpdateProgressBar, this);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            UpdatesManager.RemoveUpdate(UpdateProgressBar);
        }
        

        private void UpdateProgressBar()
        {
            if (Model != null)
            {
                _progressBar.value += Time.deltaTime;
                _timeRemaining -= Time.deltaTime;
                
                // Once the counter reaches zero the text is cleared instead of showing a zero or
                // negative time.
                if (_timeRemaining > 0)
                {
                    _remainingTimeText.text = Model.Description + ((long) _timeRemaining).ToTimeString();
                }
                else
                {
                    _remainingTimeText.text = string.Empty;
                }
            }
        }

        protected override IPromise OnDataChanged()
        {
            if (Model != null)
            {
                Setup();
            }

            return base.OnDataChanged();
        }
    }
}
