/*
 * Asks the server to end an active buff identified by a wod id. On success, if the response
 * carries a buff list, each entry is wrapped in an ActiveBuff and the resulting list is broadcast
 * for the UI. A null list sends no event. Failure opens an error dialog and throws a
 * CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millennium.Buffs;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class TerminateBuffCheatCommand : ClientServerCommand<TerminateBuffCheatRequest, TerminateBuffCheatResponse>
    {
		public TerminateBuffCheatCommand(int wodId) : base (532)
		{
            Request.WodId = wodId;
		}

        public override void ProcessResponse(TerminateBuffCheatResponse response)
        {
            if (response.Error == null)
            {
                if (response.BuffList != null)
                {
                    // ConvertAll keeps the server's order and count, so an empty list still sends
                    // an event, which clears the shown buffs.
                    List<IActiveBuff> activeBuffs = response.BuffList.ConvertAll<IActiveBuff>(x => new ActiveBuff(x));

                    // Raise event for ui update
                    EventsManager.SendEvent(new ServerActiveBuffsUpdatedEvent().Set(activeBuffs));
                }                
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
