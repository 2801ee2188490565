/*
 * Sends a new headline for an alliance. On success it raises both an alliance-updated event and a
 * properties-changed event, each with the alliance as returned in the reply. On error it opens the
 * error dialog and throws a CommandException. Mock mode throws NotImplementedException.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ChangeAllianceHeadlineCommand : ClientServerCommand<ChangeAllianceHeadlineRequest, ChangeAllianceHeadlineResponse>
    {
        public ChangeAllianceHeadlineCommand(long allianceId, string newHeadline) : base(((int)GooglePlayServicesAllianceGeneralHandlingMessageCode.ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_HEADLINE_REQ))
        {
            Request.AllianceId = allianceId;
            Request.NewHeadline = newHeadline;
        }

        public override void ProcessResponse(ChangeAllianceHeadlineResponse response)
        {
            if (response.Error == null)
            {
                // Uses the same pair of events as the description change, so listeners treat both
                // edits alike.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                EventsManager.SendEvent(new ServerChangedAlliancePropertiesEvent().Set(response.Alliance));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("ChangeAllianceHeadlineCommand is too complex to mock");
        }
    }
}
