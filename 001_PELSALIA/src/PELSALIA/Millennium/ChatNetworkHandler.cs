/*
 * Registers a single chat listener on top of the alliance handler and forwards the password
 * carried by a registration-check event into ChatRegistrationCheckCommand.
 */
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Network.Handlers;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ChatNetworkHandler : AllianceNetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners()
                .Add<ChatRegistrationCheckEvent>(OnChatRegistrationCheckEvent);
        }
        
        private void OnChatRegistrationCheckEvent(ChatRegistrationCheckEvent eventData)
        {
            SendCommand(new ChatRegistrationCheckCommand(eventData.Password));
        }
    }
}
