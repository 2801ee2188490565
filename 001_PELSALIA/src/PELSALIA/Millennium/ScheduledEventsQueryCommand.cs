/*
 * Asks the server for the scheduled events of the player's region. It forwards the reply's Events
 * list in a ServerScheduledEventsUpdatedEvent. An error opens the error dialog and throws a
 * CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Request the data for the Scheduled Events.
    /// </summary>
    public class ScheduledEventsQueryCommand : ClientServerCommand<EventsRequest, EventsResponse>
    {
        #region Constructors

        public ScheduledEventsQueryCommand() : base(159)
        {
            // The region is read once, when the command is built, from WorldMapSystem's player
            // base position, the same source the history query uses.
            Request.RegionId = (Systems.Get<WorldMapSystem>().PlayerBasePosition.RegionId);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(EventsResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerScheduledEventsUpdatedEvent>(
                    new ServerScheduledEventsUpdatedEvent().Set(response.Events));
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
