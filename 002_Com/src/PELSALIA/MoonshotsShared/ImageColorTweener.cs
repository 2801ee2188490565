/*
 * Tints a UI Image between the From and To colors of an ImageColorTween asset, using the tweener's
 * curve value as the blend factor, then fires the base update callback. The Image is looked up on
 * the same GameObject unless SetImage supplied another one. Its color on first use is captured as
 * the initial state and replaces NaN channels of From or To. Subclasses override InitialState and
 * LerpColorIfNotNaN to target more than one Image.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.MoonshotsShared
{
    public class ImageColorTweener : TweenerMoonshots
    {
        [SerializeField]
        protected ImageColorTween _tween;

		protected ImageColorTween.State _initializeState;

        private Image _image;
		
		public virtual ImageColorTween.State InitialState
        {
            get
            {
                // Also recaptures when the state exists but its ColorReference is null, so
                // InitialState.Color.Value can be read after this.
                if (_initializeState == null || _initializeState.Color == null)
                {
					var color = ScriptableObject.CreateInstance<ColorReference>();
					color.Value=Image.color;
                    _initializeState = new ImageColorTween.State { Color = color };
                }
                return _initializeState;
            }
        }

        private Image Image
        {
            get
            {
                if (_image == null) _image = GetComponent<Image>();
                return _image;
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
            var lerped = Image.color;
            if (TweenUtility.LerpIfNotNaN(ref lerped, InitialState.Color.Value, _tween.From.Color.Value, _tween.To.Color.Value, value))
                Image.color = lerped;
        }

        public void SetImage(Image image)
        {
            // Replaces the target after it has been found. An initial state that is already cached
            // is not recaptured from the new image.
            _image = image;
        }
    }
}
