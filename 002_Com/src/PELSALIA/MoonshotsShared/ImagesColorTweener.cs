/*
 * Applies the ImageColorTweener blend to a list of Images filled from code through AddImage or
 * SetImages, since the list is not serialized. The first Image's color at first use becomes the
 * initial state for every entry.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class ImagesColorTweener : ImageColorTweener
    {
        private List<Image> _images = new List<Image>();

		public override ImageColorTween.State InitialState 
		{ 
			get
			{
				// Unlike the base, a state whose Color is null is not recaptured. With no images
				// the state stays null, which the zero-iteration loop never reads.
				if (_initializeState == null && _images.Count>0)
				{
					var color = ScriptableObject.CreateInstance<ColorReference>();
					color.Value=_images[0].color;
					_initializeState = new ImageColorTween.State { Color = color };
				}
				return _initializeState;
			}
		}

        public void AddImage(Image newImage)
        {
            _images.Add(newImage);
        }

        public void SetImages(List<Image> images)
        {
            // Stores the caller's list itself, so later changes to that list change which Images
            // are tinted.
            _images = images;
        }

		protected override void LerpColorIfNotNaN(float value)
		{
            for (int i=0; i<_images.Count; i++)
            {
                var lerped = _images[i].color;
                if (TweenUtility.LerpIfNotNaN(ref lerped, InitialState.Color.Value, _tween.From.Color.Value, _tween.To.Color.Value, value))
                    _images[i].color = lerped;
            }
		}
    }
}
