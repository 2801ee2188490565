/*
 * Drives a countdown progress bar. UpdateParameters anchors an absolute end time from the model's
 * remaining seconds, and a periodic update handler then recomputes elapsed time from the current
 * timestamp, sets the fill and rewrites the chosen time label. Updates start when listeners are
 * added and stop when they are removed or the time runs out, which fires the model's OnComplete. A
 * pause event suspends recomputation without moving the end time.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class TimeMultiTextProgressBar : BaseMultiTextProgressBar<TimeMultiTextProgressBarParameters>
    {
        private const float UPDATE_FREQUENCY = 0.1f;
        private UpdateHandler _updateHandler;
        /// <summary>
        /// Guards StartUpdate and StopUpdate so that repeated calls neither restart the handler nor
        /// stop it a second time.
        /// </summary>
        private bool _running;
        /// <summary>
        /// Absolute timestamp at which the remaining time reaches zero, set in UpdateParameters.
        /// Each tick derives progress from it rather than decrementing a counter, so skipped or
        /// paused ticks cause no drift.
        /// </summary>
        private double _endTime;
        private bool _pauseUpdates;

        protected override void Awake()
        {
            _updateHandler = this.CreateUpdateHandler(UpdateProgressBar, UPDATE_FREQUENCY);
            base.Awake();
        }
        public override void OnInitialized()
        {
            UpdateProgressBar();
            base.OnInitialized();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<PauseMarchesUpdateEvent>(OnPauseMarchesUpdateEvent);

            StartUpdate();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<PauseMarchesUpdateEvent>(OnPauseMarchesUpdateEvent);

            StopUpdate();
        }

        public override void Dispose()
        {
            // With the callback cleared, OnComplete finds nothing to invoke.
            Model.OnComplete = null;
            base.Dispose();
        }

        public void StartUpdate()
        {
            if (!_running)
            {
                _updateHandler.StartUpdate();
                _running = true;
            }
        }

        public void StopUpdate()
        {
            if (_running)
            {
                _updateHandler.StopUpdate();
                _running = false;
            }
        }

        private void UpdateProgressBar()
        {
            if (Model != null && !_pauseUpdates)
            {
                // Elapsed time is TotalTime minus the time left until _endTime, floored at zero.
                // Example: TotalTime 60, _endTime 120 and current time 110 give 60 - 10 = 50, a
                // fill of 50/60 and RemainingTime 10.
                float value = Mathf.Max(Model.TotalTime - (float)(_endTime - TimestampUtil.CurrentTime), 0);
                UpdateValue(value);

                Model.RemainingTime = Model.TotalTime - value;
                LabelWidget label = null;
                // Stopping and OnComplete are reached only when a label exists at TimeLabelIndex.
                if (Texts.Count > Model.TimeLabelIndex && (label = Texts[Model.TimeLabelIndex].As<LabelWidget>()) != null)
                {
                    if (Model.RemainingTime > 0)
                    {
                        // Without a LocId the bare time string is shown; with one, the key and the
                        // time string are passed to the label.
                        if (Texts[Model.TimeLabelIndex].Parameters.LocId == null)
                            label.SetText(Model.RemainingTime.ToTimeString());
                        else
                            label.SetText(Texts[Model.TimeLabelIndex].Parameters.LocId.Key, Model.RemainingTime.ToTimeString());
                    }
                    else
                    {
                        label.SetText(string.Empty);
                        StopUpdate();
                        OnComplete();
                    }
                }
            }
        }

        protected void OnComplete()
        {
            if (Model.OnComplete != null)
                Model.OnComplete();
        }

        protected override void UpdateParameters()
        {
            if (Model != null)
            {
                // Re-anchors the end time on every parameter update, so RemainingTime counts from
                // the moment the parameters were applied.
                _endTime = TimestampUtil.CurrentTime + Model.RemainingTime;
                // Model.Value is set to the elapsed time; for example, TotalTime 60 and
                // RemainingTime 20 give 40.
                UpdateValue(Model.Value = Model.TotalTime - Model.RemainingTime);

                if (Model.Texts.Count > Model.TimeLabelIndex)
                {
                    Model.Texts[Model.TimeLabelIndex].Text = Model.RemainingTime.ToTimeString();
                }

                if (Model.RemainingTime > 0)
                {
                    StartUpdate();
                }
                else
                {
                    // A timer that has already finished fires OnComplete at once and never starts
                    // the handler.
                    OnComplete();
                }

            }
            base.UpdateParameters();
        }

        private void UpdateValue(float time)
        {
            // A TotalTime of zero or less shows a full bar instead of dividing by it.
            float normalizedValue = 1;
            if (Model.TotalTime > 0)
                normalizedValue = time / Model.TotalTime;

            Fill.fillAmount = normalizedValue;
        }

        private void OnPauseMarchesUpdateEvent(PauseMarchesUpdateEvent eventData)
        {
            // While paused the tick skips all work, but _endTime keeps its value, so on resume the
            // bar jumps to the real elapsed time.
            _pauseUpdates = eventData.Pause;
        }
    }

    [Serializable]
    public class TimeProgressBarData
    {
        public float TotalTime;
        public float RemainingTime;

        public TimeProgressBarData(float totalTime, float remainingTime)
        {
            TotalTime = totalTime;
            RemainingTime = remainingTime;
        }
    }

    /// <summary>
    /// Params for the Time updated multi text progress bar
    /// </summary>
    [Serializable]
    public class TimeMultiTextProgressBarParameters : MultiTextProgressBarParameters
    {
        public float TotalTime; //!< Total time in s used to calculate progress
        public float RemainingTime; //!< Remaining time in s used to calculate progress and display time label
        public int TimeLabelIndex; //!< Index of the text configuration that should be used as time display and updated
        public Action OnComplete;

        /// <summary>
        /// A null data object leaves TotalTime and RemainingTime unchanged.
        /// </summary>
        public TimeMultiTextProgressBarParameters Set(TimeProgressBarData timeProgressBarData)
        {
            if (timeProgressBarData != null)
            {
                TotalTime = timeProgressBarData.TotalTime;
                RemainingTime = timeProgressBarData.RemainingTime;
            }

            return this;
        }
    }

    [Serializable]
    public class TimeMultiTextProgressBarSlotContent : SlotContent
    {
        public TimeMultiTextProgressBarParameters Parameters;
    }
}
