/*
 * Carries the settings for highlighting a target Transform during a tutorial: optional hint text,
 * a hand, alignment, margin, display time and a forced layer. Each setter stores one or two values
 * and returns the same instance, so a sender can chain calls such as Set(target,
 * key).SetHandRotation(90f). Set changes only the target and the hint text. Every other value
 * keeps its default or whatever an earlier setter stored.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ShowHighlightEvent : GameEvent
    {
        public enum ForceHighlightLayerType
        {
            None,
            PlayerBase,
            WorldMap,
            Prospecting
        }

        public Transform Target { get; private set; }

        public LocalizationKey HintText { get; private set; }

        public TutorialHint.HorizontalAlign HintHorizontalAlign { get; private set; }

        public TutorialHint.VerticalAlign HintVerticalAlign { get; private set; }

        public TutorialUIHighlightMargin HighlightMargin { get; private set; }

        public float HandRotation { get; private set; }

        /// <summary>
        /// Stays 0 unless SetDisplayForSeconds sets it.
        /// </summary>
        public float SecondsToDisplay { get; private set; }

        /// <summary>
        /// The hint and the hand are both shown unless their setters turn them off.
        /// </summary>
        private bool _shouldDisplayHint = true;
        public bool ShouldDisplayHint { get { return _shouldDisplayHint; } }

        private bool _shouldDisplayHand = true;
        public bool ShouldDisplayHand { get { return _shouldDisplayHand; } }
 
        /// <summary>
        /// Event types passed to SetDisplayForSeconds, or null when none were passed.
        /// </summary>
        public System.Type[] CancelHighlightOnEvent { get; private set; }

        /// <summary>
        /// Defaults to None, the first enum member, until SetForcedLayerOfHighlight is called.
        /// </summary>
        private ForceHighlightLayerType _forceLayerOfHighlight;
        public ForceHighlightLayerType ForceLayerOfHighlight { get { return _forceLayerOfHighlight; } }

        /// <summary>
        /// Padding for 3D highlights starts at 1, not 0.
        /// </summary>
        private float _paddingOn3DHighlight = 1f;
        public float PaddingOn3DHighlight { get { return _paddingOn3DHighlight; } }

        /// <summary>
        /// hintText defaults to null, so calling Set without it clears any hint stored earlier.
        /// </summary>
        public ShowHighlightEvent Set(Transform target, LocalizationKey hintText = null)
        {
            Target    = target;
            HintText  = hintText;

            return this;
        }

        public ShowHighlightEvent SetShouldDisplayHint(bool shouldDisplayHint)
        {
            _shouldDisplayHint = shouldDisplayHint;
            return this;
        }

        public ShowHighlightEvent SetHintHorizontalAlign(TutorialHint.HorizontalAlign hintHorizontalAlign)
        {
            HintHorizontalAlign = hintHorizontalAlign;
            return this;
        }

        public ShowHighlightEvent SetHintVerticalAlign(TutorialHint.VerticalAlign hintVerticalAlign)
        {
            HintVerticalAlign = hintVerticalAlign;
            return this;
        }

        public ShowHighlightEvent SetHighlightMargin(TutorialUIHighlightMargin highlightMargin)
        {
            HighlightMargin = highlightMargin;
            return this;
        }

        public ShowHighlightEvent SetHandRotation(float handRotation)
        {
            HandRotation = handRotation;
            return this;
        }

        /// <summary>
        /// Sets visibility and rotation together, while SetHandRotation changes only the rotation.
        /// </summary>
        public ShowHighlightEvent SetShouldDisplayHandWithRotation(bool shouldDisplayHand, float handRotation)
        {
            _shouldDisplayHand = shouldDisplayHand;
            HandRotation = handRotation;
            return this;
        }

        /// <summary>
        /// Leaving out cancelOnEvent resets CancelHighlightOnEvent to null and drops any event
        /// types given by an earlier call.
        /// </summary>
        public ShowHighlightEvent SetDisplayForSeconds(float secondsToDisplay, System.Type[] cancelOnEvent = null)
        {
            SecondsToDisplay = secondsToDisplay;
            CancelHighlightOnEvent = cancelOnEvent;
            return this;
        }

        public ShowHighlightEvent SetForcedLayerOfHighlight(ForceHighlightLayerType layerMaskType)
        {
            _forceLayerOfHighlight = layerMaskType;
            return this;
        }

        public ShowHighlightEvent SetPaddingFor3DHighlight(float paddingOn3DHighlight)
        {
            _paddingOn3DHighlight = paddingOn3DHighlight;
            return this;
        }
    }
}
