/*
 * Serializable settings for one milestone marker, editable in the inspector and read through
 * getter-only properties. Set overwrites every field in one call and returns the same instance for
 * chaining. Any value not passed falls back to its default, so hideText and hideMarker become
 * false and earlier hide flags are cleared.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MilestoneIndicatorParameters : WidgetParameters
    {
        [SerializeField]
        private ColorReference _markerColor;
        [SerializeField]
        private TextStyleConfig _textStyle;
        [SerializeField]
        private MilestoneIndicatorState _state;
        [SerializeField]
        private float _xPosition;
        [SerializeField]
        private long _milestoneAmount;
        [SerializeField]
        private bool _hideText;
        [SerializeField] 
        private bool _hideMarker;

        public ColorReference MarkerColor => _markerColor;
        public TextStyleConfig TextStyle => _textStyle;
        public MilestoneIndicatorState State => _state;
        public float XPosition => _xPosition;
        public float MilestoneAmount => _milestoneAmount;
        public bool HideText => _hideText;
        public bool HideMarker => _hideMarker;

        public MilestoneIndicatorParameters Set(
            float position,
            long milestoneAmount,
            MilestoneIndicatorState state,
            ColorReference color,
            TextStyleConfig textStyle,
            bool hideText = false,
            bool hideMarker = false
            )
        {
            _xPosition = position;
            _state = state;
            _milestoneAmount = milestoneAmount;
            _markerColor = color;
            _textStyle = textStyle;
            _hideText = hideText;
            _hideMarker = hideMarker;

            return this;
        }
    }
}
