/*
 * Requests one page of a scheduled event's ranking, given the event id, an offset and a limit, for
 * either the general ranking or the alliance member ranking. The reply goes out as a member
 * ranking event or a general ranking event. An error opens the error dialog and throws a
 * CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Request the Ranking of a Scheduled Event.
    /// </summary>
    public class ScheduledEventRankingCommand : ClientServerCommand<EventRankingRequest, EventRankingResponse>
    {
        #region Constructors

        public ScheduledEventRankingCommand(long id, int offset, int limit, bool isAllianceMemberRanking) : base(160)
        {
            // Offset and limit are passed through without range checks.
            Request.Id = (id);
            Request.Offset = (offset);
            Request.Limit = (limit);
            Request.IsAllianceMemberRanking = (isAllianceMemberRanking);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(EventRankingResponse response)
        {
            if (response.Error == null)
            {
                // The choice follows the flag in the response, not the one stored in the request.
                // Both events carry the same event id and ranking.
                if (response.IsAllianceMemberRanking)
                {
                    EventsManager.SendEvent<ServerScheduledEventMemberRankingUpdatedEvent>(
                            new ServerScheduledEventMemberRankingUpdatedEvent().Set(response.EventId, response.Ranking));
                }
                else
                {
                    EventsManager.SendEvent<ServerScheduledEventRankingUpdatedEvent>(
                        new ServerScheduledEventRankingUpdatedEvent().Set(response.EventId, response.Ranking));
                }
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }

        #endregion
    }
}
