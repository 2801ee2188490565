/*
 * Applies the GraphicColorTweener color blend to every Graphic in a serialized list instead of to
 * one. The initial state comes from the first list entry and is shared by all entries, both for
 * NaN channels and for RestoreInitialState. Unlike the single-target version, it leaves each
 * Graphic's enabled flag as it is.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.MoonshotsShared
{
    public class GraphicColorsTweener : GraphicColorTweener
    {
		[SerializeField]
		private List<Graphic> _graphics = new List<Graphic>();

        public List<Graphic> Graphics
        {
            get { return _graphics; }
            set { _graphics = value; }
        }

		public override ImageColorTween.State InitialState 
		{ 
			get
			{
				// With an empty list nothing is captured and null is returned. Neither loop reads
				// it in that case, because both run zero times.
				if (_initializeState == null && _graphics.Count>0)
				{
					var color = ScriptableObject.CreateInstance<ColorReference>();
					color.Value=_graphics[0].color;
					_initializeState = new ImageColorTween.State { Color = color };
				}
				return _initializeState;
			}
		}

        public override void RestoreInitialState()
        {
            for(int i = 0; i< _graphics.Count; i++)
            {
                _graphics[i].color = InitialState.Color.Value;
            }
        }

		protected override void LerpColorIfNotNaN(float value)
		{ 
            for (int i = 0; i < _graphics.Count; i++ ) 
            { 
			    var lerped = _graphics[i].color;
			    if (TweenUtility.LerpIfNotNaN(ref lerped, InitialState.Color.Value, _tween.From.Color.Value, _tween.To.Color.Value, value))
                {
                    _graphics[i].color = lerped;
                }
            }
		}
    }
}
