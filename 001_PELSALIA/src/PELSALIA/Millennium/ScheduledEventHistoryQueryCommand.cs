/*
 * Asks the server for past scheduled events in the player's region. It forwards the reply's
 * PastEvents in a ServerScheduledEventHistoryUpdatedEvent. An error opens the error dialog and
 * throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Request the history of past Scheduled Events.
    /// </summary>
    public class ScheduledEventHistoryQueryCommand : ClientServerCommand<EventHistoryRequest, EventHistoryResponse>
    {
        #region Constructors

        public ScheduledEventHistoryQueryCommand() : base(161)
        {
            // The region comes from the player's base position at construction time.
            // WorldMapSystem must therefore be registered and the base position known before this
            // command is created, and a command built earlier keeps the older region.
            Request.RegionId = (Systems.Get<WorldMapSystem>().PlayerBasePosition.RegionId);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(EventHistoryResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerScheduledEventHistoryUpdatedEvent>(
                    new ServerScheduledEventHistoryUpdatedEvent().Set(response.PastEvents));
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
