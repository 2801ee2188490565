/*
 * Forwards player profile requests to the server: status message changes, profile lookups by
 * player id, profile icon equips and stats refreshes. Stats are also fetched on each successful
 * login, so the same UpdatePlayerStatsCommand is sent both after login and on an explicit stats
 * request.
 */
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
    public class PlayerProfileNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<ProfileStatusChangeRequestEvent>(OnProfileStatusChangeEvent)
                .Add<PlayerProfileQueryRequestEvent>(OnProfileQueryRequest)
                .Add<ProfileIconEquipRequestEvent>(OnProfileIconEquipRequest)
                .Add<PlayerStatsRequestEvent>(OnPlayerStatsRequestEvent);
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Requests stats right after login, so they arrive without waiting for a separate
            // stats request event.
            SendCommand(new UpdatePlayerStatsCommand());
        }

        private void OnProfileStatusChangeEvent(ProfileStatusChangeRequestEvent requestEventData)
        {
            SendCommand(new PlayerProfileChangeStatusCommand(requestEventData.StatusMessage));
        }

        private void OnProfileQueryRequest(PlayerProfileQueryRequestEvent eventData)
        {
            SendCommand(new PlayerProfileQueryCommand(eventData.PlayerId));
        }

        private void OnProfileIconEquipRequest(ProfileIconEquipRequestEvent eventData)
        {
            // Passes the icon id, consumable id and purchase flag from the event to the command
            // unchanged and in that order.
            SendCommand(new PlayerProfileChangeVisualCommand(eventData.IconWodId, eventData.ConsumableId,
                eventData.PurchaseConsumable));
        }

        private void OnPlayerStatsRequestEvent(PlayerStatsRequestEvent playerStatsRequestEvent)
        {
            SendCommand(new UpdatePlayerStatsCommand());
        }
    }
}
