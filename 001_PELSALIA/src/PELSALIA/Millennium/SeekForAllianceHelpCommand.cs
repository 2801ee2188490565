using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Systems = ElroRia.Moonshots.Shared.Systems;
using ElroRia.Millenium.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Asks the alliance for help with one task of the player's.
    /// </summary>
    public class SeekForAllianceHelpCommand : ClientServerCommand<SeekForAllianceHelpRequest, SeekForAllianceHelpResponse>
    {
        public SeekForAllianceHelpCommand(long allianceId, long id) : base((int)MessageId.NETWORK_RPC_SEEK_FOR_ALLIANCE_HELP) // 121
        {
            Request.AllianceId = allianceId;
            Request.TaskId = id;
        }

        public override void ProcessResponse(SeekForAllianceHelpResponse response)
        {
            if (response.Error == null)
            {
                // The same help list feeds both the general update and the sought-for event.
                EventsManager.SendEvent(new ServerAllianceHelpUpdatedEvent().Set(response.Helps));
                EventsManager.SendEvent(new ServerSoughtForAllianceHelpEvent().Set(response.Helps));
                EventsManager.SendEvent(new ServerDailyFundsLoyalityUpdatedEvent().Set(response.DailyFundsloyaltyHelpBar));
                // The requested notice is shown on every success, whatever the returned list
                // holds.
                EventsManager.SendEvent(new NotificationEvent(Systems.Get<AllianceSystem>().NotificationAllianceHelpRequested.Id));
                return;
            }

            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            // The mock fills in every field the success path reads, so ProcessResponse gets
            // non-null values.
            var response = new SeekForAllianceHelpResponse
            {
                Helps = new System.Collections.Generic.List<AllianceHelp>(),
                DailyFundsloyaltyHelpBar = new DailyAllianceHelpBar()
            };
            ProcessResponse(response);
        }
    }
}
