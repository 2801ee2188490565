/*
 * Sends a player-name change request to the server, optionally buying the consumable first. When
 * the reply arrives, it rebroadcasts the returned inventory, player and stats through
 * EventsManager so other listeners refresh. It then raises a response event that carries any
 * error.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using PELSALIA.Millennium;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.PlayerName {
    public class ChangePlayerNameCommand : ClientServerCommand<ChangePlayerNameRequest, ChangePlayerNameResponse> {
        /// <summary>
        /// Kept so ProcessResponse can look up the consumable's core icon without reading the
        /// request back.
        /// </summary>
        private int _consumableId;
        public ChangePlayerNameCommand(string newName, int consumableId, bool buyAndUse) : base((int)GameCommands.ChangePlayerName) {
            Request.NewName = newName;
            Request.ConsumableWodId = consumableId;
            Request.PurchaseAndUse = buyAndUse;
            _consumableId = consumableId;
        }

        public override void ProcessResponse(ChangePlayerNameResponse response) {

            // A null Error marks success. Only then are the refresh events sent, so on failure
            // listeners get only the response event below.
            if(response.Error == null) {
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));

                var consSys = Systems.Get<ConsumablesSystem>();
                // The consumable's core icon is the first argument of the notification, paired
                // with the new name the server returned.
                string newInitials = consSys.GetCoreIcon(_consumableId);
                //notification
                EventsManager.SendEvent(new NotificationEvent(newInitials, consSys.NotificationConsumablePlayerChangeName.Id, response.Player.Name));

                EventsManager.SendEvent(new ServerUpdatedPlayerSaveEvent().Set(response.Player));
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>() { response.Player }));
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            }

            // Sent on success and failure alike. On success it follows the inventory, player and
            // stats events, and Player carries the server's copy.
            EventsManager.SendEvent(new ElroRia.Millenium.PlayerName.Events.ChangePlayerNameResponseEvent(response.Error, response.Player));
        }

        public override void ProcessMockResponse() {

        }
    }
}
