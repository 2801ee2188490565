/*
 * Lays out a milestone bar with a progress bar, a marker for the current amount, an optional
 * background and one indicator per threshold, all on one scale. The scale is either the amounts
 * themselves or, with KeepSameDistanceBetweenThresholds, evenly spaced slots. In both modes
 * TotalThresholdsAmount stretches the scale past the last threshold by MaxAmountOffsetFactor.
 * Building each indicator's parameters runs GetMilestoneIndicatorState, which also records
 * _nextMilestoneIndex, and the fill and marker positions read that field afterwards. For that
 * reason OnDataChanged refreshes the indicators before the bar and the marker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MilestoneProgressbar : Widget<MilestoneProgressbarParameters>
    {
        [SerializeField, SlotConstrain(typeof(ProgressBar))]
        protected SlotContent Progressbar;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField, SlotConstrain(typeof(MilestoneProgressIndicator))]
        protected SlotContent MilestoneProgressIndicator;
        /// <summary>
        /// Template slot: each threshold gets a copy of its content and slot id with its own
        /// parameters.
        /// </summary>
        [SerializeField, SlotConstrain((typeof(MilestoneIndicator)))]
        protected MilestoneIndicatorSlotContent Default;
        /// <summary>
        /// One entry per threshold, in threshold order; UpdateMilestoneIndicator reads it by the
        /// same position.
        /// </summary>
        [SerializeField, HideInInspector, SlotConstrain(typeof(MilestoneIndicator))]
        protected List<MilestoneIndicatorSlotContent> MilstoneIndicator = new List<MilestoneIndicatorSlotContent>();
	
        private ProgressBar _progressbar;
        /// <summary>
        /// List position of the milestone being worked towards, or Thresholds.Count once all are
        /// reached; it starts at zero and is written only as a side effect of
        /// GetMilestoneIndicatorState.
        /// </summary>
        private int _nextMilestoneIndex;
        private MilestoneProgressIndicator _currentProgress;
        
        protected override IPromise InitializeData()
        {
            // only add the background color if a color is given, the background color is managed as an (invisible) background image
            Background.Parameters.Color = Model.MilestoneStyleConfig.WidgetBackgroundColor;
            IPromise backgroundPromise = Model.MilestoneStyleConfig.WidgetBackgroundColor != null ? SpawnContentInLayout(Background, Background.Parameters) : Promise.Resolved();

            return Promise.All(
                backgroundPromise,
                SpawnContentInLayout(Progressbar),
                SpawnContentInLayout(MilestoneProgressIndicator, new MilestoneProgressIndicatorParameters().Set(Model.MilestoneStyleConfig.HideTexts)),
                SpawnMilestoneIndicator()
            );
        }
        
        public override void OnInitialized()
        {
            // Both components are cached before the update calls, which skip their work while
            // these fields are null.
            _progressbar = Progressbar.As<ProgressBar>();
            _currentProgress = MilestoneProgressIndicator.As<MilestoneProgressIndicator>();
            
            InitializeProgressbar();
            UpdateProgressbar();
            UpdateCurrentProgress();
            
            base.OnInitialized();
        }
        
        protected override IPromise OnDataChanged()
        {
            // Must run first: rebuilding the indicator parameters refreshes _nextMilestoneIndex,
            // which the two updates below read.
            UpdateMilestoneIndicator();
            UpdateProgressbar();
            UpdateCurrentProgress();

            return base.OnDataChanged();
        }

        public override void Dispose()
        {
            // Clearing lets a later SpawnMilestoneIndicator start from an empty list instead of
            // adding after earlier entries.
            MilstoneIndicator.Clear();
            _progressbar = null;
            _currentProgress = null;
            base.Dispose();
        }

        protected virtual IPromise SpawnMilestoneIndicator()
        {
            List<Func<IPromise>> promises = new List<Func<IPromise>>();
            
            for (int i = 0; i < Model.Thresholds.Count; i++)
            {
                var threshold = Model.Thresholds[i];
                
                // Parameters are built in the loop, not when the spawn runs, so
                // _nextMilestoneIndex is already set when this method returns.
                var item = new MilestoneIndicatorSlotContent
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = GetParameterAtThreshold(threshold.ThresholdAmount, threshold.ThresholdIndex)
                };
                MilstoneIndicator.Add(item);
                
                // Wrapping each spawn in a function lets Promise.Sequence start the indicators one
                // after another; item is declared inside the loop, so every closure keeps its own
                // entry.
                promises.Add(() =>
                {
                    return SpawnContentInLayout(item, item.Parameters);
                });
            }

            return Promise.Sequence(promises);
        }

        private void UpdateMilestoneIndicator()
        {
            for (int i = 0; i < Model.Thresholds.Count; i++)
            {
                var threshold = Model.Thresholds[i];
                // Relies on MilstoneIndicator holding one entry per threshold at the same
                // position, as SpawnMilestoneIndicator built it.
                var labelWidget = MilstoneIndicator[i].As<MilestoneIndicator>();
                if (labelWidget != null)
                {
                    labelWidget.UpdateData(GetParameterAtThreshold(threshold.ThresholdAmount, threshold.ThresholdIndex));
                }
            }
        }

        private void InitializeProgressbar()
        {
            _progressbar.SetPrimaryFillSprite(Model.MilestoneStyleConfig.ProgressbarPrimaryFill);
            _progressbar.SetPrimaryFillColor(Model.MilestoneStyleConfig.ProgressbarPrimaryFillColor);
            _progressbar.SetSecondaryFillColor(Model.MilestoneStyleConfig.ProgressbarSecondaryFillColor);
            _progressbar.SetBackgroundColor(Model.MilestoneStyleConfig.ProgressbarBackgroundColor);
            _progressbar.SetBorderColor(Model.MilestoneStyleConfig.ProgressbarBorderColor);
            
            // The bar's own side texts are blanked; amounts appear on the indicators and the
            // current-progress marker.
            _progressbar.SetLocalizedLeftText(string.Empty, null);
            _progressbar.SetLocalizedRightText(string.Empty);
            
            _currentProgress.SetLeftLineColor(Model.MilestoneStyleConfig.NextUpColor);
        }
        
        private void UpdateProgressbar()
        {
            if (_progressbar != null)
            {
                var thresholdsAmount = TotalThresholdsAmount();
                // By amount, thresholds 100, 300 and 500 with offset 0.2 give a total of 600, so a
                // current amount of 250 fills 0.417.
                float normalizedValue = Model.MilestoneStyleConfig.KeepSameDistanceBetweenThresholds ? GetCurrentProgressValueSameDistance() : (Model.CurrentAmount / thresholdsAmount);
			

                _progressbar.SetPrimaryFillValue(normalizedValue);
                
                // The secondary fill previews how far the bar reaches at the next milestone, so it
                // only matches the primary fill once every threshold is complete.
                if (Model.Thresholds.Count > _nextMilestoneIndex)
                {
                    // The secondary ends at the next milestone's marker: evenly spaced with three
                    // thresholds the total is 3.6, so next index 1 reaches 2 / 3.6 = 0.556; by
                    // amount it is that threshold over the total.
                    float normalisedThresholdValue = Model.MilestoneStyleConfig.KeepSameDistanceBetweenThresholds ? (_nextMilestoneIndex + 1) / thresholdsAmount : (Model.Thresholds[_nextMilestoneIndex].ThresholdAmount / thresholdsAmount);
                    _progressbar.SetSecondaryFillValue(normalisedThresholdValue);
                }
                else
                {
                    _progressbar.SetSecondaryFillValue(normalizedValue);
                }
            }
        }

        /// <summary>
        /// Reads the slot directly rather than the cached field, which Dispose sets to null.
        /// </summary>
        public ProgressBar GetProgressBar()
        {
            return Progressbar.As<ProgressBar>();
        }
        
        private void UpdateCurrentProgress()
        {
            if (_currentProgress != null)
            {
                _currentProgress.SetLocalizedText(Model.CurrentAmount.ToQuantityString());
                 if (Model.MilestoneStyleConfig.KeepSameDistanceBetweenThresholds)
                 {
                     float nextThreshold = GetCurrentProgressValueSameDistance();
                     // The marker takes the same value as the primary fill, so it sits at the
                     // fill's end.
                     _currentProgress.SetPosition(nextThreshold);
                 }
                 else
                 {
                    _currentProgress.SetPosition(Model.CurrentAmount / TotalThresholdsAmount());
                 }
            }
        }
        
        private float GetCurrentProgressValueSameDistance()
        {
            var thresholdsAmount = TotalThresholdsAmount();
            // make sure certain conditions are met for a valid calculation
            if(_nextMilestoneIndex > 0 && thresholdsAmount > 1 && Model.CurrentAmount > 0 && _nextMilestoneIndex < Model.Thresholds.Count)
            {
				// for more than one threshold and more than 0 points the progress between the thresholds will vary
				// here we calculate by how much the currentthreshold progress of, i.e. 360 of 900 => 0.4
				long previousAmount = Model.Thresholds[_nextMilestoneIndex - 1].ThresholdAmount;
				long currentAmount = Model.Thresholds[_nextMilestoneIndex].ThresholdAmount;
				
				long currentProgress = Model.CurrentAmount - previousAmount;
				long thresholdSize = currentAmount - previousAmount;

			    float progress = (float)currentProgress / thresholdSize;

				float normalisedAmount = _nextMilestoneIndex / thresholdsAmount;
                // With thresholds 100, 300, 500, current 220 and next index 1, progress is 120 /
                // 200 = 0.6 and the result is 0.6 / 3.6 + 1 / 3.6 = 0.444, which is 60% of the way
                // from the marker at 0.278 to the one at 0.556.
                return progress * 1 / thresholdsAmount + normalisedAmount;
            }
            else if (Model.Thresholds.Count > 0 && _nextMilestoneIndex >= Model.Thresholds.Count)
            {
                // every threshold is reached, so the progress rests at the last threshold
                return Model.Thresholds.Count / thresholdsAmount;
            }
            else if (Model.Thresholds.Count > 0)
            {
		        // fallback: progress towards the next threshold measured from zero
		        float progress = (float)Model.CurrentAmount / Model.Thresholds[_nextMilestoneIndex].ThresholdAmount;
		        float nextThreshold = progress * 1 / thresholdsAmount;
		        return nextThreshold;
            }

            // With no thresholds the bar counts as full.
            return 1f;
        }

        private MilestoneIndicatorParameters GetParameterAtThreshold(long thresholdAmount, int threshold)
        {
            // Also updates _nextMilestoneIndex as a side effect.
            var milestoneState = GetMilestoneIndicatorState(threshold);
            
            var positionValue = GetPositionForThreshold(thresholdAmount, threshold);

            return new MilestoneIndicatorParameters().Set(
                positionValue, 
                thresholdAmount,
                milestoneState,
                GetColor(milestoneState),
                GetTextStyle(milestoneState),
                Model.MilestoneStyleConfig.HideTexts,
                Model.MilestoneStyleConfig.HideIndicatorMarkers);
        }
        
        private float GetPositionForThreshold(long thresholdAmount, int threshold)
        {
            var amount = TotalThresholdsAmount();
			// When evenly spaced, ThresholdIndex i sits at (i + 1) / total, which is 0.278, 0.556
			// and 0.833 for three thresholds with offset 0.2; by amount, 300 of a 600 total sits
			// at 0.5.
			return Model.MilestoneStyleConfig.KeepSameDistanceBetweenThresholds ? (((float)threshold + 1) / amount) : thresholdAmount / TotalThresholdsAmount();
        }
        
        private float TotalThresholdsAmount()
        {
            if (Model.Thresholds.Count > 0)
            {
		        if (Model.MilestoneStyleConfig.KeepSameDistanceBetweenThresholds)
		        {
			        // Evenly spaced, the scale counts slots, 3 * 1.2 = 3.6 for three thresholds;
			        // otherwise it is the last amount stretched by the same factor, 500 * 1.2 =
			        // 600.
			        return Model.Thresholds.Count * (1f + Model.MilestoneStyleConfig.MaxAmountOffsetFactor);
				}
		        
                var lastThreshold = Model.Thresholds[Model.Thresholds.Count - 1];
                return (lastThreshold.ThresholdAmount) * (1f + Model.MilestoneStyleConfig.MaxAmountOffsetFactor);
            }
            
            return 0f;
        }
        
        private MilestoneIndicatorState GetMilestoneIndicatorState(int thresholdIndex)
        {
            int currentThresholdIndex = -1;
            int currentFinishedThreshold = -1;
            
            // Finds the list position carrying the requested ThresholdIndex and the last position
            // whose amount is reached; with amounts 100, 300, 500 and current 320 the finished
            // position is 1.
            for (int i = 0; i < Model.Thresholds.Count; i++)
            {
                var threshold = Model.Thresholds[i];
                if (thresholdIndex == threshold.ThresholdIndex)
                {
                    currentThresholdIndex = i;
                }

                if (threshold.ThresholdAmount <= Model.CurrentAmount)
                {
                    currentFinishedThreshold = i;
                }
            }
            
            // With every threshold reached, the next index moves past the end.
            if (currentFinishedThreshold == Model.Thresholds.Count - 1)
            {
                _nextMilestoneIndex = Model.Thresholds.Count;
            }

            // With nothing reached yet, only position 0 is NextUp and later ones are ComingSoon.
            if (currentFinishedThreshold < 0 && currentThresholdIndex > 0)
            {
                return MilestoneIndicatorState.ComingSoon;
            }
            
            if (currentFinishedThreshold < 0 && currentThresholdIndex == 0)
            {
                _nextMilestoneIndex = currentThresholdIndex;
                return MilestoneIndicatorState.NextUp;
            }

            // The position right after the last reached one is NextUp and becomes
            // _nextMilestoneIndex; in the 320 example that is position 2, while positions 0 and 1
            // are Completed.
            if (currentFinishedThreshold >= 0 && currentThresholdIndex == currentFinishedThreshold + 1)
            {
                _nextMilestoneIndex = currentThresholdIndex;
                return MilestoneIndicatorState.NextUp;
            }

            // An index matching no threshold keeps -1 and lands here as Completed once any
            // threshold is reached; otherwise it falls through to ComingSoon.
            if (currentFinishedThreshold >= 0 && currentThresholdIndex <= currentFinishedThreshold)
            {
                return MilestoneIndicatorState.Completed;
            }
            
            return  MilestoneIndicatorState.ComingSoon;
        }
        
        /// <summary>
        /// States other than the three known ones get no color.
        /// </summary>
        private ColorReference GetColor(MilestoneIndicatorState state)
        {
            switch (state)
            {
                case MilestoneIndicatorState.Completed:
                    return Model.MilestoneStyleConfig.CompletedColor;
                case MilestoneIndicatorState.ComingSoon:
                    return Model.MilestoneStyleConfig.ComingSoonColor;
                case MilestoneIndicatorState.NextUp:
                    return Model.MilestoneStyleConfig.NextUpColor;
                default:
                    return null;
            }
        }

        /// <summary>
        /// States other than the three known ones get no text style.
        /// </summary>
        private TextStyleConfig GetTextStyle(MilestoneIndicatorState state)
        {
            switch (state)
            {
                case MilestoneIndicatorState.Completed:
                    return Model.MilestoneStyleConfig.CompletedTextStyle;
                case MilestoneIndicatorState.ComingSoon:
                    return Model.MilestoneStyleConfig.ComingSoonTextStyle;
                case MilestoneIndicatorState.NextUp:
                    return Model.MilestoneStyleConfig.NextUpTextStyle;
                default:
                    return null;
            }
        }
    }
}
