/*
 * Command for the MTF season list query, sent with region id 0 set in the constructor. When the
 * response carries an error, an error dialog opens first and a CommandException tagged with this
 * command's message id is then thrown, so the caller sees the failure after the player has been
 * shown it.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using System;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mtf;

namespace PELSALIA.Millennium
{
    public class GetAllMtfSeasonsCommand : ClientServerCommand<ClosedSeasonsQueryRequest, ClosedSeasonsQueryResponse>
    {
        public GetAllMtfSeasonsCommand()
            : base((int)MtfProtocolMessageId.MtfSeasonListQueryId)
        {
            Request.RegionId = 0;
        }

        public override void ProcessResponse(ClosedSeasonsQueryResponse response)
        {
            if (response.Error == null)
            {
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
