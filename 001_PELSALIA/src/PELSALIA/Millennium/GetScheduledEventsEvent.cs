/*
 * Game event with no data; its type alone requests the list of scheduled events.
 */
using GetScheduledEventsResponse = Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventsResponse;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class GetScheduledEventsEvent : GameEvent
{
}
}
