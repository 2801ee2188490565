/*
 * Wraps one EventProgressNotice as a GameEvent. Set stores the notice and returns the event so it
 * can be raised inline.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ScheduledEventProgressEvent : GameEvent
    {
        public EventProgressNotice EventProgress { get; private set; }

        public ScheduledEventProgressEvent Set(EventProgressNotice eventProgress)
        {
            EventProgress = eventProgress;
            return this;
        }
    }
}
