/*
 * Game event that carries the current list of scheduled events. Set stores the caller's list by
 * reference and returns the instance, and Events cannot be reassigned by other classes.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class ServerScheduledEventsUpdatedEvent : GameEvent
{
    #region properties
    public List<ScheduledEvent> Events { get; private set; }
    #endregion properties
    #region methods
    public ServerScheduledEventsUpdatedEvent Set(List<ScheduledEvent> events)
    {
        Events = events;
        return this;
    }
    #endregion methods
}
}
