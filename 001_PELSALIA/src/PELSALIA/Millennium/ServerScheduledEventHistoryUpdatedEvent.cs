/*
 * Game event that carries a list of past scheduled events. Set keeps a reference to the caller's
 * list, so later changes to that list show through the event.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
public class ServerScheduledEventHistoryUpdatedEvent : GameEvent
{
    #region Methods
    public ServerScheduledEventHistoryUpdatedEvent Set(List<ScheduledEventHistory> pastEvents)
    {
        PastEvents = pastEvents;
        return this;
    }
    #endregion Methods

    #region Properties
    public List<ScheduledEventHistory> PastEvents;
    #endregion Properties
}
}
