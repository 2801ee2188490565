/*
 * A tabbed screen for one scheduled event, whose title comes from the events helper. It spawns a
 * ScheduledEventScreenHeader in its header slot together with the base tab initialization. The
 * header receives a new ScheduledEventEntryParameters that wraps the screen model's event.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class ScheduledEventExtrasScreen : ScreenWithTabs<ScheduledEventScreenParameters>
    {
        [UnityEngine.SerializeField, SlotConstrain(typeof(ScheduledEventScreenHeader))]
        protected SlotContent Header;

        private ScheduledEventsSystem _scheduledEventsSystem;

        public override string Title => _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData() 
        {
            return Promise.All(base.InitializeData(), 
                SpawnContentInLayout(Header, new ScheduledEventEntryParameters().Set(Model.ScheduledEvent)));
        }
    }
}
