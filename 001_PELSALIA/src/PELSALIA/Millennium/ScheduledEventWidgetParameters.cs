/*
 * Widget parameters carrying a protobuf scheduled event. The setter is private, so Set assigns the
 * event and returns the parameters for chaining.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using Object = UnityEngine.Object;

    [Serializable]
    public class ScheduledEventWidgetParameters : WidgetParameters
    {
        public Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent ScheduledEvent { get; private set; }

        public ScheduledEventWidgetParameters Set(Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent scheduledEvent)
        {
            this.ScheduledEvent = scheduledEvent;
            return this;
        }
    }
}
