/*
 * Turns three account events into server commands: an email update, a password reset and a
 * player-name change. AddListeners must run before any of these events arrives, and
 * RemoveListeners undoes it.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.PlayerName;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
    public class AccountNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            // Each registration pairs one event type with the handler that builds its command, and
            // calls chain on the same listener collection.
            this.Listeners()
                .Add<UpdateEmailEvent>(OnUpdateEmailEvent)
                .Add<ResetPasswordEvent>(OnResetPasswordEvent)
                .Add<ChangePlayerNameRequestEvent>(OnChangePlayerNameRequestEvent);
        }

        public override void RemoveListeners()
        {
            // Drops every listener held by this handler's listener collection, not just one of
            // them.
            this.Listeners().RemoveAll();
        }

        private void OnUpdateEmailEvent(UpdateEmailEvent eventData)
        {
            // The current password travels with the new email in the same command.
            SendCommand(new UpdateEmailCommand(eventData.NewPlayerEmail, eventData.Password));
        }
        
        private void OnResetPasswordEvent(ResetPasswordEvent eventData)
        {
            SendCommand(new ResetPasswordCommand(eventData.Email));
        }
        
        private void OnChangePlayerNameRequestEvent(ChangePlayerNameRequestEvent eventData)
        {
            // BuyAndUse is forwarded next to the consumable id, so the command carries both the
            // item and the choice to buy and use it.
            SendCommand(new ChangePlayerNameCommand(eventData.NewName, eventData.ConsumableWodId, eventData.BuyAndUse));
        }

    }
}
