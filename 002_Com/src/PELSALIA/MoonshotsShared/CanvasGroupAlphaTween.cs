/*
 * Asset type for an alpha tween: the From and To alpha values, with curves and timings inherited
 * from TweenMoonshots.
 */
using System;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    [Serializable]
    [CreateAssetMenu(menuName = "Tween/CanvasGroupAlpha")]
    public class CanvasGroupAlphaTween : TweenMoonshots
    {
        public State From = new State();
        public State To = new State();

        [Serializable]
        public class State
        {
            public float Alpha;
        }
    }
}
