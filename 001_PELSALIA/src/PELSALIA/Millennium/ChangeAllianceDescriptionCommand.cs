/*
 * Sends a new description for an alliance. When the server accepts it, the command raises two
 * events with the returned alliance: a general alliance update and a properties-changed event. An
 * error reply shows the error dialog and throws a CommandException. Mock mode is not supported and
 * throws NotImplementedException.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ChangeAllianceDescriptionCommand : ClientServerCommand<ChangeAllianceDescriptionRequest, ChangeAllianceDescriptionResponse>
    {
        public ChangeAllianceDescriptionCommand(long allianceId, string newDescrition) : base(((int)GooglePlayServicesAllianceGeneralHandlingMessageCode.ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_DESCRIPTION_REQ))
        {
            Request.AllianceId = allianceId;
            Request.NewDescription = newDescrition;
        }

        public override void ProcessResponse(ChangeAllianceDescriptionResponse response)
        {
            if (response.Error == null)
            {
                // Both events carry the alliance as returned by the server, not the text passed to
                // the constructor.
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
            throw new NotImplementedException("ChangeAllianceDescriptionCommand is too complex to mock");
        }
    }
}
