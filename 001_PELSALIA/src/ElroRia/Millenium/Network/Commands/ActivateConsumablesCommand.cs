/*
 * Activates several consumables at once, optionally buying them first, and reacts to the server's
 * reply. The caller gives the consumables as id-to-amount pairs. The constructor turns the
 * dictionary into the request's Quantity list and also keeps it, because ProcessResponse walks the
 * same keys again to raise one notification per consumable. Timed buffs get a boost notification
 * that names the stat they raise when it can be resolved, packs get a "pack used" notification,
 * and other types get none. The refreshed stats and inventory from the response are then
 * broadcast, while an error reply is logged and thrown instead.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class ActivateConsumablesCommand :
		ClientServerCommand<ActivateConsumablesRequest, ActivateConsumablesResponse>
	{
		public readonly PlayerData PlayerProfile;
		
		/// <summary>
		/// Kept by reference from the caller and read again in ProcessResponse after the round
		/// trip, so the keys present at that moment decide which notifications are shown.
		/// </summary>
		private Dictionary<int, int> _consumables;
		private ConsumablesSystem _consumablesSystem;

		public ActivateConsumablesCommand(PlayerData playerProfile,
											Dictionary<int, int> consumables,
											bool purchaseAndUse = false) : base((int)GameCommands.ActivateConsumables)
		{
			_consumablesSystem = Systems.Get<ConsumablesSystem>();

			this.PlayerProfile = playerProfile;

			_consumables = consumables;
			// Each dictionary entry becomes one Quantity; for example {12: 3, 40: 1} gives two
			// entries, in the dictionary's enumeration order.
			var translateConsumables = new List<Quantity>();
			foreach (var consumableId in _consumables.Keys)
			{
				translateConsumables.Add(new Quantity()
				{
					WodId   = consumableId,
					Amount  = _consumables[consumableId]
				});
			}
			this.Request.ToUse = translateConsumables;

			this.Request.PurchaseAndUse = purchaseAndUse;
		}

		public override void ProcessResponse(ActivateConsumablesResponse response)
		{
			if (response.Error == null)
			{
                LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
				Affixes       affixes         = Systems.Get<IAffixesHolder>().Affixes;
				ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
                ConsumableTimeBuffHandler consumableTimeBuffHandler = consumablesSystem.GetHandler<ConsumableTimeBuffHandler>();
                foreach (var consumableId in _consumables.Keys)
				{
					// This is the amount that was requested, not a count read from the response,
					// so a pack entry of {40: 2} reports 2.
					int prevAmount = _consumables[consumableId];
					var icon = consumablesSystem.GetCoreIcon(consumableId);
					var title = consumablesSystem.GetTitle(consumableId);
					var localizedTitle = localizationSystem.Text(title);
					
                    if (_consumablesSystem.IsConsumableOfType(consumableId, ConsumableType.TimedBuff))
                    {
                        string value = consumablesSystem.GetLocalizedEffectValue(consumableId);

                        ConsumableWod consumableWod = consumablesSystem.GetConsumableByWod(consumableId);
                        // Each lookup needs the one before it. A null at any step (no consumable
                        // metadata, no timed buff, no stat) falls through to the plain localized
                        // title as boostName.
                        TimedBuffWod timedBuffWod = consumableWod == null ? null : consumableTimeBuffHandler.GetTimedBuffById(consumableWod.TargetContentWodId);
                        IItemWod statWod = timedBuffWod == null ? null : Systems.Get<StatsSystem>().GetStatWodById(timedBuffWod.PrimaryEffect.TargetStatWodId);
                        string boostName = statWod == null ? localizedTitle : localizationSystem.Text(affixes.BoostName.Format(statWod.Name));

                        EventsManager.SendEvent(new NotificationEvent(icon, _consumablesSystem.NotificationConsumableBoostApplied.Id, boostName, value));
                    }
					else if(_consumablesSystem.IsConsumableOfType(consumableId, ConsumableType.Pack))
					{
                        EventsManager.SendEvent(new NotificationEvent(icon, _consumablesSystem.NotificationConsumablePackUsed.Id, prevAmount, localizedTitle));
					}
				}

				// Sent after all per-consumable notifications, so listeners receive those before
				// the stat and inventory refresh.
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
				EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));
			}
			else
			{
				// No error dialog is opened here, unlike in most sibling commands; the error goes
				// only to the log and to the thrown CommandException.
				Debug.LogWarning("ActivateConsumableCommand: ProcessResponse for player " + response.Error.Code);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
