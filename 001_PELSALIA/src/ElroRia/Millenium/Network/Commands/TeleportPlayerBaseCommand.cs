using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	/// <summary>
	/// Asks the server to move the player's base to a target world map position using a consumable.
	/// The reply is published as events and a server error opens a dialog and then throws.
	/// </summary>
	public class TeleportPlayerBaseCommand : ClientServerCommand<TeleportPlayerBaseRequest, TeleportPlayerBaseResponse>
	{
		private readonly bool _shouldCenterCamera;

		/// <summary>
		/// The source position is read from the world map system when the command is built, so the
		/// request carries the position the client knew at that moment.
		/// </summary>
		public TeleportPlayerBaseCommand(int consumableId, WorldMapCoordinates teleportTargetWorldMapPosition)
			: base((int)GameCommands.TeleportPlayerBase)
		{
			ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
			// Camera centering is decided now and kept for the reply. It is false when no
			// consumables system is registered, and true only for a random teleport consumable.
			_shouldCenterCamera = consumablesSystem != null && consumablesSystem.GetHandler<ConsumableTeleportHandler>().GetTeleportType(consumableId) == TeleportType.RandomTeleport;
			long baseId = Systems.Get<AccountSystem>().BaseId;
			Request.BaseId = baseId;
			Request.FromWorldMapPosition = Systems.Get<WorldMapSystem>().PlayerBasePosition;
			Request.ToWorldMapPosition = teleportTargetWorldMapPosition;
			Request.ConsumableWodId = consumableId;
		}

		public override void ProcessMockResponse()
		{
			throw new NotImplementedException("TeleportPlayerBaseCommand is too complex to mock");
		}

		public override void ProcessResponse(TeleportPlayerBaseResponse response)
		{
			// The finished event goes out before the error check, so listeners hear it on both
			// success and failure.
			EventsManager.SendEvent<TeleportPlayerBaseFinishedEvent>(new TeleportPlayerBaseFinishedEvent());
			if (response.Error == null)
			{
				EventsManager.SendEvent<ServerTeleportedPlayerBaseEvent>(new ServerTeleportedPlayerBaseEvent().Set(response.TeleportedBase, response.TeleportInformation, _shouldCenterCamera));
				EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.ItemList));
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				// Throwing after the dialog still reports the failure to the caller.
				throw new CommandException(response.Error, base.MessageId);
			}
		}
	}
}
