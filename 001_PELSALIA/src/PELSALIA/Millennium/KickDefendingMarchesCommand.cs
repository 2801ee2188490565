/*
 * Removes the given defending marches from one base. On success the server's returned kicked
 * marches go out through ServerReplaceMarchesEvent. On error it shows a dialog, then throws a
 * CommandException.
 */
using System.Collections.Generic;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class KickDefendingMarchesCommand : ClientServerCommand<KickDefendingMarchRequest, KickDefendingMarchResponse>
    {
        public KickDefendingMarchesCommand(long baseId, List<long> marchIds)
            : base((int)CommandId.KickDefendingMarch)
        {
            Request.BaseId = baseId;
            Request.MarchIds = marchIds;
        }

        public override void ProcessResponse(KickDefendingMarchResponse response)
        {
            if (response.Error == null)
            {
                // The event uses the march list returned by the server, not the ids that were
                // sent, so listeners replace their entries with the server's version of each
                // kicked march.
                EventsManager.SendEvent(new ServerReplaceMarchesEvent().Set(response.KickedMarches));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
