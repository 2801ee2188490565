/*
 * Draws one milestone marker on a track: a line, a small or big point marker and an optional
 * amount label, placed horizontally by the model's XPosition. Model colors and text style are
 * copied into the slot parameters before spawning, and after a data change the widgets already
 * spawned are recolored as well. Which marker exists depends on the model: none when HideMarker is
 * set, the big one for the NextUp state and the small one otherwise. The unused marker is
 * disposed, and the chosen one is spawned only if it has no instance yet.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MilestoneIndicator : Widget<MilestoneIndicatorParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BigMarkerPoint;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent SmallMarkerPoint;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Line;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent MilestoneAmount;
        
        /// <summary>
        /// Cached label widget; it stays null until OnInitialized, and SetText and UpdateStyles
        /// skip the label while it is null.
        /// </summary>
        private LabelWidget _milestoneAmount;
        
        protected override IPromise InitializeData()
        {
            SetParameters();
            
            var promises = new List<IPromise>
            {
                SpawnContentInLayout(Line, Line.Parameters),
                UpdateMarker()
            };

            // The label is spawned only at initialization; OnDataChanged does not spawn or remove
            // it.
            if (!Model.HideText)
            {
                promises.Add(SpawnContentInLayout(MilestoneAmount, MilestoneAmount.Parameters));
            }

            return Promise.All(promises);
        }

        public override void OnInitialized()
        {
            _milestoneAmount = MilestoneAmount.As<LabelWidget>();

            SetPosition();
            SetText();

            base.OnInitialized();
        }

        private void SetPosition()
        {
            var rectTransform = (RectTransform) gameObject.transform;
            
            var anchorMin = rectTransform.anchorMin;
            var anchorMax = rectTransform.anchorMax;
            
            var min = anchorMin.y;
            var max = anchorMax.y;
            
            // Both x anchors are set to the same normalized value and the y anchors are kept, so
            // XPosition 0.5 centers the widget horizontally in its parent while its vertical
            // stretch stays the same.
            rectTransform.anchorMin = new Vector2(Model.XPosition, min);
            rectTransform.anchorMax = new Vector2(Model.XPosition, max);
        }

        protected override IPromise OnDataChanged()
        {
            SetPosition();
            SetText();
            
            // Order matters: markers are swapped first, then the base update runs, then
            // UpdateStyles recolors widgets that were spawned before this change.
            return UpdateMarker().Then(() => base.OnDataChanged())
                .Then(UpdateStyles);
        }

        private IPromise UpdateMarker()
        {
            SetParameters();
            
            if (Model.HideMarker)
            {
                HideMarker(SmallMarkerPoint);
                HideMarker(BigMarkerPoint);
            }
            else if (Model.State == MilestoneIndicatorState.NextUp)
            {
                HideMarker(SmallMarkerPoint);
                return SpawnMarker(BigMarkerPoint);
            }
            else
            {
                HideMarker(BigMarkerPoint);
                return SpawnMarker(SmallMarkerPoint);
            }
            // Reached only when both markers are hidden, so there is nothing to wait for.
            return Promise.Resolved();
        }

        private void HideMarker(ImageSlotContent marker)
        {
            if (marker != null && marker.contentInstance != null)
            {
                marker.Dispose();
            }
        }

        private IPromise SpawnMarker(ImageSlotContent marker)
        {
            // Skips spawning when an instance exists, so repeated data changes with the same state
            // do not duplicate the marker.
            if (marker.contentInstance == null)
            {
                return SpawnContentInLayout(marker, marker.Parameters);
            }
            return Promise.Resolved();
        }

        private void SetText()
        {
            if (_milestoneAmount != null)
            {
                // MilestoneAmount is cast to long before it is formatted as a quantity string.
                _milestoneAmount.SetText(((long) Model.MilestoneAmount).ToQuantityString());
            }
        }

        private void SetParameters()
        {
            // These parameters affect only widgets spawned afterwards; UpdateStyles handles the
            // existing ones.
            if (Model.MarkerColor != null)
            {
                SmallMarkerPoint.Parameters.Color = Model.MarkerColor;
                BigMarkerPoint.Parameters.Color = Model.MarkerColor;
                Line.Parameters.Color = Model.MarkerColor;
            }

            if (Model.TextStyle != null)
            {
                MilestoneAmount.Parameters.TextStyle = Model.TextStyle;
            }
        }

        private void UpdateStyles()
        {
            var smallMarkerImage = SmallMarkerPoint.As<ImageWidget>();
            var bigMarkerImage = BigMarkerPoint.As<ImageWidget>();
            var lineImage = Line.As<ImageWidget>();
            
            if (Model.MarkerColor != null && lineImage != null)
            {
                lineImage.SetColor(Model.MarkerColor);
            }
            
            if (Model.MarkerColor != null && smallMarkerImage != null)
            {
                smallMarkerImage.SetColor(Model.MarkerColor);
            }

            if (Model.MarkerColor != null && bigMarkerImage != null)
            {
                bigMarkerImage.SetColor(Model.MarkerColor);
            }

            if (Model.TextStyle != null && _milestoneAmount != null)
            {
                _milestoneAmount.SetTextStyle(Model.TextStyle);
            }
        }

        public override void Dispose()
        {
            _milestoneAmount = null;
            
            base.Dispose();
        }
    }
}
