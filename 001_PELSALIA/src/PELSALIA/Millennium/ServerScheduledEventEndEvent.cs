/*
 * Game event that wraps a ranking-end update notice. Set stores it and returns the instance, but
 * the public field can also be assigned directly.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class ServerScheduledEventEndEvent : GameEvent
{
    #region Methods
    public ServerScheduledEventEndEvent Set(EventRankingEndUpdateNotice updateNotice)
    {
        UpdateNotice = updateNotice;
        return this;
    }
    #endregion Methods

    #region Properties
    public EventRankingEndUpdateNotice UpdateNotice;
    #endregion Properties
}
}
