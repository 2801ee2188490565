/*
 * Request event for one page of a scheduled event's member ranking. Set fills the id, offset and
 * limit in one call and returns the instance. Outside code can read the values but can change them
 * only through Set.
 */
using GetScheduledEventResponse = Com.Elroria.Millennium.Protobuf.Events.GetScheduledEventMemberRankingResponse;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class GetScheduledEventMemberRankingEvent : GameEvent
{
    #region methods
    public GetScheduledEventMemberRankingEvent Set(long id, int offset, int limit)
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
