/*
 * An event entry that pulses a glow on its outline image while the event is both boosted and
 * running. The tweener is bound to the outline image once initialization finishes. It is
 * re-evaluated on each data change, and it is stopped, reset and unbound on disposal.
 */
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using JetBrains.Annotations;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [UsedImplicitly]
    public class ScheduledEventEntryPersonal : ScheduledEventEntry
    {
        [SerializeField] 
        private GraphicColorTweener _boostedGlowTweener;

        private ScheduledEventsHelper _scheduledEventsHelper;
        private MtxEventHelper _mtxEventHelper;

        protected override void Awake()
        {
            _scheduledEventsHelper = Systems.Get<ScheduledEventsSystem>().Helper;
            _mtxEventHelper = Systems.Get<ScheduledEventsSystem>().MtxHelper;
            base.Awake();
        }

        public override void OnInitialized()
        {
            // The outline widget must already exist here, because its image becomes the tweener's
            // target before the glow state is evaluated.
            _boostedGlowTweener.Graphic = _outline.As<ImageWidget>().GetImage();
            UpdateGlowTweener();
            base.OnInitialized();
        }

        public override void Dispose()
        {
            _boostedGlowTweener.Stop();
            _boostedGlowTweener.RestoreInitialState();
            _boostedGlowTweener.Graphic = null;
            base.Dispose();
        }

        protected override IPromise OnDataChanged() 
        {
            UpdateGlowTweener();
            return base.OnDataChanged();
        }

        private void UpdateGlowTweener()
        {
            // The glow state is checked only at initialization and on data changes, not on the
            // countdown ticks of the base entry.
            if (_mtxEventHelper.IsBoosted(Model.ScheduledEvent) && _scheduledEventsHelper.IsEventRunning(Model.ScheduledEvent)) 
            {
                _boostedGlowTweener.Play();
            }
            else
            {
                _boostedGlowTweener.Stop();
                // Restoring after stopping returns the graphic to its state from before the pulse.
                _boostedGlowTweener.RestoreInitialState();
            }
        }
    }
}
