/*
 * Holds an ordered list of child playables, set in the inspector, and passes Stop and Rewind on to
 * each of them; subclasses such as PlayableGroup decide how the children are started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    /// <summary>
    /// A playable made of child playables; the subclass decides how they are played.
    /// </summary>
    public class PlayableControlFlow : PlayableMoonshots
    {
        [SerializeField]
        public List<PlayableMoonshots> Playables = new List<PlayableMoonshots>();

        public override PlayableMoonshots Stop()
        {
            Playables.ForEach(playable => playable.Stop());
            return base.Stop();
        }

        public override PlayableMoonshots Rewind(bool applyValue = true)
        {
            Playables.ForEach(playable =>
            {
                // When this flow is forward, each child is switched to forward before it rewinds;
                // otherwise each child rewinds in the direction it already has.
                if (IsForward) playable.Forward();
                playable.Rewind(applyValue);
            });
            return this;
        }
    }
}
