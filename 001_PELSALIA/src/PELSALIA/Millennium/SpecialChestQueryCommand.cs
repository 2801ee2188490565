/*
 * Handles the server reply to the special chest query. On success it broadcasts the chests as a
 * ServerSpecialChestUpdatedEvent; on error it opens an error dialog and throws a CommandException
 * carrying the command's MessageId.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SpecialChestQueryCommand : ClientServerCommand<SpecialChestQueryRequest, SpecialChestQueryResponse>
	{
		public SpecialChestQueryCommand() : base(185)
		{
		}

		public override void ProcessResponse(SpecialChestQueryResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent(new ServerSpecialChestUpdatedEvent().Set(response.SpecialChest));
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error, new object[0]);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
