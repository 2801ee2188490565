/*
 * Asset styling a milestone bar: background, fill sprite and colors, and per-state text styles and
 * colors for Completed, NextUp and ComingSoon markers.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MilestoneStyleConfig : ScriptableObject
    {
        /// <summary>
        /// When left null, the widget spawns no background.
        /// </summary>
        [Header("Widget")]
        public ColorReference WidgetBackgroundColor;
        /// <summary>
        /// Spaces markers evenly by index instead of placing them by amount.
        /// </summary>
        public bool KeepSameDistanceBetweenThresholds;
		[Header("Progressbar")]
        public float MaxAmountOffsetFactor = 0.2f;
        public Sprite ProgressbarPrimaryFill;
        public ColorReference ProgressbarPrimaryFillColor;
        public ColorReference ProgressbarSecondaryFillColor;
        public ColorReference ProgressbarBackgroundColor;
        public ColorReference ProgressbarBorderColor;
        
        [Header("Completed")]
        public TextStyleConfig CompletedTextStyle;
        public ColorReference CompletedColor;
        
        [Header("NextUp")]
        public TextStyleConfig NextUpTextStyle;
        public ColorReference NextUpColor;
        
        [Header("ComingSoon")]
        public TextStyleConfig ComingSoonTextStyle;
        public ColorReference ComingSoonColor;

        public bool HideTexts = false;
        public bool HideIndicatorMarkers;
    }
}
