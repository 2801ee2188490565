/*
 * Base widget for HUD floating actions that is driven by globally broadcast events instead of
 * loading its own data. Each handler compares the event's SlotGuid with this widget's SlotGuid by
 * string equality, so only the matching slot applies new parameters or changes visibility.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class HudFloatingActionWidget<T> : Widget<T>, IHudFloatingActionWidget where T : FloatingActionWidgetParameters, new()
    {
        public string SlotGuid { get; set; }

        /// <summary>
        /// Resolves at once with no data of its own; parameters arrive only through UpdateData
        /// calls, such as those made by the update event.
        /// </summary>
        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            EventsManager.AddListener<UpdateHudFloatingActionWidgetEvent>(OnUpdateHudFloatingActionWidgetEvent);
            EventsManager.AddListener<SetHudFloatingActionWidgetVisibleEvent>(OnSetHudFloatingActionWidgetVisibleEvent);
        }

        protected override void RemoveListeners()
        {
            EventsManager.RemoveListener<UpdateHudFloatingActionWidgetEvent>(OnUpdateHudFloatingActionWidgetEvent);
            EventsManager.RemoveListener<SetHudFloatingActionWidgetVisibleEvent>(OnSetHudFloatingActionWidgetVisibleEvent);
        }

        /// <summary>
        /// Events for other slots are ignored. An unset SlotGuid matches only events whose SlotGuid
        /// is also null.
        /// </summary>
        protected virtual void OnUpdateHudFloatingActionWidgetEvent(UpdateHudFloatingActionWidgetEvent eventData)
        {
            if(eventData.SlotGuid == SlotGuid)
            {
                UpdateData(eventData.Parameters);
            }
        }

        protected virtual void OnSetHudFloatingActionWidgetVisibleEvent(SetHudFloatingActionWidgetVisibleEvent eventData)
        {
            if(eventData.SlotGuid == SlotGuid)
            {
                Visible = eventData.Visible;
            }
        }
    }
}
