/*
 * Game event with no data; its type alone triggers the first-session query for scheduled events.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class QueryScheduledEventsFirstSessionEvent : GameEvent
{
}
}
