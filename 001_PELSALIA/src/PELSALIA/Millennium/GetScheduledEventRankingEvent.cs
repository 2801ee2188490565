/*
 * Request event for one page of a scheduled event's ranking. Set assigns the id, offset and limit
 * together and returns the instance for chaining. The private setters allow changes only through
 * Set.
 */
using GetScheduledEventResponse = Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventRankingResponse;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class GetScheduledEventRankingEvent : GameEvent
{
    #region methods
    public GetScheduledEventRankingEvent Set(long id, int offset, int limit)
    {
        Id = id;
        Offset = offset;
        Limit = limit;
        return this;
    }
    #endregion methods

    #region properties
    public long Id { get; private set; }
    public int Offset { get; private set; }
    public int Limit { get; private set; }
    #endregion properties
}
}
