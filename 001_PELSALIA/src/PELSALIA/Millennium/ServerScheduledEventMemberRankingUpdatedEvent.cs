/*
 * Game event that pairs a scheduled event id with its member ranking. Set stores both together and
 * returns the instance for chaining. Both values are read-only to other classes.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class ServerScheduledEventMemberRankingUpdatedEvent : GameEvent
{
    #region methods
    public ServerScheduledEventMemberRankingUpdatedEvent Set(ScheduledEventId eventId,
        ScheduledEventRanking ranking)
    {
        EventId = eventId;
        Ranking = ranking;
        return this;
    }
    #endregion methods

    #region properties
    public ScheduledEventId EventId { get; private set; }
    public ScheduledEventRanking Ranking { get; private set; }
    #endregion properties
}
}
