/*
 * Game event that carries the seconds elapsed since the event button was activated. The value is
 * assigned through Set, which returns the instance for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class ServerScheduledEventsFirstSessionQueryResponseEvent : GameEvent
{
    public long SecondsSinceEventButtonActivation { get; private set; }
    public ServerScheduledEventsFirstSessionQueryResponseEvent Set(long secondsSinceEventButtonActivation)
    {
        SecondsSinceEventButtonActivation = secondsSinceEventButtonActivation;
        return this;
    }
}
}
