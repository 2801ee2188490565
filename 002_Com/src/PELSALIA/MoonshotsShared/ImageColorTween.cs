/*
 * Asset type for a color tween: From and To each hold a ColorReference, plus the curves and
 * timings inherited from TweenMoonshots.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.MoonshotsShared
{
    [Serializable]
    [CreateAssetMenu(menuName = "Tween/ColorTween")]
    public class ImageColorTween : TweenMoonshots
    {
        public State From = new State();
        public State To = new State();
    
        [Serializable]
        public class State
        {
			public ColorReference Color;
        }
    }
}
