/*
 * Tints a UI Graphic between the two colors of an ImageColorTween asset, using the tweener's curve
 * value as the blend factor. The Graphic comes from the inspector or, failing that, from the same
 * GameObject. Its color on first use is captured as the initial state, which replaces NaN channels
 * and is what RestoreInitialState writes back. After each color write, the Graphic stays enabled
 * only while its alpha is above zero. LerpColorIfNotNaN is virtual so subclasses can spread the
 * same blend over several targets.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.MoonshotsShared
{
    public class GraphicColorTweener : TweenerMoonshots
    {
        [SerializeField]
		protected ImageColorTween _tween;
		protected ImageColorTween.State _initializeState;

        [SerializeField]
        private Graphic _graphic;
		
		public virtual ImageColorTween.State InitialState
        {
            get
            {
                if (_initializeState == null)
                {
					// The captured color is wrapped in a new ColorReference asset so it has the
					// same shape as the tween's From and To.
					var color = ScriptableObject.CreateInstance<ColorReference>();
					color.Value=Graphic.color;
                    _initializeState = new ImageColorTween.State { Color = color };
                }
                return _initializeState;
            }
        }

        public virtual void RestoreInitialState()
        {
            Graphic.color = InitialState.Color.Value;
        }

        public virtual Graphic Graphic
        {
            get
            {
                if (_graphic == null) _graphic = GetComponent<Graphic>();
                return _graphic;
            }
            set
            {
                _graphic = value;
            }
        }

        public ImageColorTween Tween
        {
            get { return _tween; }
            set { _tween = value; _baseTween = value; }
        }

        protected override TweenMoonshots BaseTween
        {
            get
            {
                if (_baseTween == null) _baseTween = _tween;
                return _baseTween;
            }
        }

        protected override void Apply(float value)
        {
            LerpColorIfNotNaN(value);
            base.Apply(value);
        }

        protected virtual void LerpColorIfNotNaN(float value)
        { 
            var lerped = Graphic.color;
            if (TweenUtility.LerpIfNotNaN(ref lerped, InitialState.Color.Value, _tween.From.Color.Value, _tween.To.Color.Value, value))
            {
                Graphic.color = lerped;
                // Alpha 0 turns the Graphic off, and any alpha above 0 turns it back on. The
                // comparison avoids setting enabled when it already has the right value.
                var enabled = lerped.a > 0;
                if (Graphic.enabled != enabled) Graphic.enabled = enabled;
            }
        }
    }
}
