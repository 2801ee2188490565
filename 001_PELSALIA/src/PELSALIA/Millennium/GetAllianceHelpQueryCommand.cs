using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Fetches the alliance help list together with the daily funds loyalty help bar.
    /// </summary>
    public class GetAllianceHelpQueryCommand : ClientServerCommand<GetAllianceHelpRequest, GetAllianceHelpResponse>
    {
        public GetAllianceHelpQueryCommand(long allianceId) : base((int)MessageId.NETWORK_RPC_GET_ALLIANCE_HELP) // 123
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceHelpResponse response)
        {
            if (response.Error == null)
            {
                // Both events are sent on every success; the help bar is passed on without a null
                // check.
                EventsManager.SendEvent(new ServerAllianceHelpUpdatedEvent().Set(response.Helps));
                EventsManager.SendEvent(new ServerDailyFundsLoyalityUpdatedEvent().Set(response.DailyFundsloyaltyHelpBar));
                return;
            }

            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("GetAllianceHelpQueryCommand is too complex to mock");
        }
    }
}
