/*
 * Changes the player's profile visual by spending a consumable, optionally buying it first, and
 * broadcasts the result. On success three events go out in order: the equipped visual id from the
 * response, then the updated stats, then the updated inventory, since using the consumable can
 * change both. An error reply opens the error dialog and throws.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Events;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public class PlayerProfileChangeVisualCommand : ClientServerCommand<ChangePlayerVisualRequest, ChangePlayerVisualResponse>
	{
		private PlayerData _playerProfile;
		
		public PlayerProfileChangeVisualCommand(int iconId, int consumableId, bool purchaseAndUse) : base((int)GameCommands.PlayerProfileChangeVisual)
		{
			// iconId is sent as VisualWodId, but ProfileIconEquippedEvent later uses the id the
			// server sends back, not this value.
			this.Request.VisualWodId = iconId;
			this.Request.ConsumableWodId = consumableId;
			this.Request.PurchaseAndUse = purchaseAndUse;
		}

		public override void ProcessResponse(ChangePlayerVisualResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent(new ProfileIconEquippedEvent(response.VisualWodId));
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
				EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));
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
