/*
 * Main screen for scheduled events. Awake fetches the scheduled events system, and InitializeData
 * asks it to query events, then waits on base initialization and the header image spawn together.
 */
namespace ElroRia.Millenium.GameMenu.Widgets
{
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScheduledEventsMainScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _headerImage;

        private ScheduledEventsSystem _scheduledEventsSystem;

        protected override void Awake()
        {
            this._scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The query is started here, and its result is not part of the promise returned below.
            this._scheduledEventsSystem.QueryEvents();

            return Promise.All(
                base.InitializeData(),
                this.SpawnContentInLayout(this._headerImage, this._headerImage.Parameters));
        }
    }
}
