/*
 * Game event with no data; its type alone requests the scheduled event history.
 */
using GetScheduledEventResponse = Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventHistoryResponse;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class GetScheduledEventHistoryEvent : GameEvent
{
}
}
