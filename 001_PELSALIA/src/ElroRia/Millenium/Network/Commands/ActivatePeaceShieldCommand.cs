/*
 * Sends a request to activate a consumable on the player's base. On a successful reply it
 * publishes the shield's seconds until expiry, its duration, the refreshed inventory and a
 * notification with the consumable's localized effect value, in that order. The constructor fills
 * the request from the consumable id and the base id read from the account system. It also keeps
 * the consumable id, because the response handler needs it for the icon and effect text. An error
 * reply opens an error dialog and then throws, and mock processing always throws.
 */
namespace ElroRia.Millenium.Network.Commands
{
    using System;
    using Com.Elroria.Millennium.Protobuf.Base;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Millenium.Consumables.Events;
    using ElroRia.Moonshots.Millenium.Events;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Millenium.Notifications;
    using ElroRia.Moonshots.Shared;

    public class ActivatePeaceShieldCommand : ClientServerCommand<ActivatePeaceShieldRequest, ActivatePeaceShieldResponse>
    {
        /// <summary>
        /// Held from construction because ProcessResponse needs the consumable id to look up its
        /// icon and effect text, and it reads only shield, inventory and error fields from the
        /// reply.
        /// </summary>
        private int _consumableId;

        public ActivatePeaceShieldCommand(int consumableId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.BaseActivatePeaceShieldRequest)
        {
            this._consumableId = consumableId;
            // Read when the command is built, so the request targets whichever base the account
            // system reports at that moment.
            this.Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            this.Request.ConsumableWodId = consumableId;
        }

        public override void ProcessMockResponse()
        {
            throw new CommandException(new Com.Elroria.Millennium.Protobuf.ErrorMessage { Message = "Mock response not implemented" }, (int)global::ElroRia.Moonshots.CoreNetwork.MessageId.BaseActivatePeaceShieldRequest);
        }

        public override void ProcessResponse(ActivatePeaceShieldResponse response)
        {
            // Runs before the error check, so this lookup also happens on error replies even
            // though only the success branch uses the text.
            String valueString = Systems.Get<ConsumablesSystem>().GetLocalizedEffectValue(_consumableId);
            if (response.Error == null)
            {
                // Shield timing, duration and inventory events go out before the notification, so
                // listeners have the updated state by the time the notification event is raised.
                EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
                EventsManager.SendEvent(new ServerUpdatedShieldDurationEvent(response.ShieldDurationSeconds));
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));

                ConsumablesSystem cs = Systems.Get<ConsumablesSystem>();
                string iconCore = cs.GetCoreIcon(_consumableId);
                EventsManager.SendEvent(new NotificationEvent(iconCore, cs.NotificationConsumablePeaceShieldActivated.Id, new Object[] { valueString }));
            }
            else
            {
                // The dialog opens before the throw, so the player sees the error even if the
                // caller catches the exception.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }
    }
}
