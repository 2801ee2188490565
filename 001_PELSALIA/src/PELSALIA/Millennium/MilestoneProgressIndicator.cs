/*
 * Shows a current-progress marker on a track as a line image plus an optional label.
 * Initialization copies the model's localization key and text into the label parameters, then
 * spawns the line and, unless HideText is set, the label. OnInitialized then caches both widgets.
 * After that the text, line color and horizontal position are changed directly through the public
 * setters rather than through the model.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MilestoneProgressIndicator : Widget<MilestoneProgressIndicatorParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CurrentProgress;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LeftLine;

        /// <summary>
        /// Cached after initialization and cleared on dispose; the setters do nothing while these
        /// are null.
        /// </summary>
        private LabelWidget _currentProgress;
        private ImageWidget _leftLine;
        
        protected override IPromise InitializeData()
        {
            CurrentProgress.Parameters.LocId = Model.LocKey;
            CurrentProgress.Parameters.Text = Model.Text;

            var promises = new List<IPromise>
            {
                SpawnContentInLayout(LeftLine, LeftLine.Parameters),
            };
            
            if (!Model.HideText)
            {
                promises.Add(SpawnContentInLayout(CurrentProgress, CurrentProgress.Parameters));
            }

            return Promise.All(promises);
        }

        public override void OnInitialized()
        {
            _currentProgress = CurrentProgress.As<LabelWidget>();
            _leftLine = LeftLine.As<ImageWidget>();
            
            base.OnInitialized();
        }

        public void SetLocalizedText(string newText)
        {
            if (_currentProgress != null)
            {
                // Sets the label text directly; the model's Text and LocKey are left unchanged.
                _currentProgress.SetTextRaw(newText);
            }
        }

        public void SetLeftLineColor(ColorReference color)
        {
            if (_leftLine != null)
            {
                _leftLine.SetColor(color);
            }
        }

        public void SetPosition(float xPosition)
        {
            var rectTransform = (RectTransform)gameObject.transform;
            
            var anchorMin = rectTransform.anchorMin;
            var anchorMax = rectTransform.anchorMax;
            
            var min = anchorMin.y;
            var max = anchorMax.y;
            
            // Same anchoring as MilestoneIndicator: the x anchors are pinned to xPosition and the
            // y anchors are kept.
            rectTransform.anchorMin = new Vector2(xPosition, min);
            rectTransform.anchorMax = new Vector2(xPosition, max);
        }
        
        public override void Dispose()
        {
            _currentProgress = null;
            _leftLine = null;
            
            base.Dispose();
        }
    }
    
    public class MilestoneProgressIndicatorParameters : WidgetParameters
    {
        public LocalizationKey LocKey;
        public bool HideText;

        public string Text = string.Empty;
        /// <summary>
        /// Sets only Text and leaves any earlier LocKey in place.
        /// </summary>
        public MilestoneProgressIndicatorParameters Set(string text)
        {
            Text = text;

            return this;
        }
        
        public MilestoneProgressIndicatorParameters Set(LocalizationKey key)
        {
            // Resolves the key's text now and keeps the key too, so the label gets both.
            Text = key.Text();
            LocKey = key;
            return this;
        }
        
        public MilestoneProgressIndicatorParameters Set(bool hideText)
        {
            HideText = hideText;
            return this;
        }
    }
}
