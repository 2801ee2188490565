/*
 * Asks the server for first-session data on scheduled events; the request carries no fields. A
 * successful reply forwards only SecondsSinceEventButtonActivation in a
 * ServerScheduledEventsFirstSessionQueryResponseEvent. An error reply opens the error dialog and
 * then throws a CommandException tagged with this command's MessageId.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Request the first session data for Scheduled Events.
    /// </summary>
    public class ScheduledEventsFirstSessionQueryCommand : ClientServerCommand<FirstSessionRequest, FirstSessionResponse>
    {
        #region Constructors

        public ScheduledEventsFirstSessionQueryCommand():base(166)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Process the response message.
        /// </summary>
        /// <param name="response">The response message from the server.</param>
        public override void ProcessResponse(FirstSessionResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerScheduledEventsFirstSessionQueryResponseEvent>(new ServerScheduledEventsFirstSessionQueryResponseEvent().Set(response.SecondsSinceEventButtonActivation));
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Empty, so in mock mode no reply is processed and the event never fires.
        /// </summary>
        public override void ProcessMockResponse()
        {
        }

        #endregion
    }
}
