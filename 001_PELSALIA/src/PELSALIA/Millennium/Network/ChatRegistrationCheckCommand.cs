using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Network
{
    /// <summary>
    /// Asks the server whether chat registration succeeded for a password.
    /// </summary>
    public class ChatRegistrationCheckCommand : ClientServerCommand<ChatRegistrationCheckRequest, ChatRegistrationCheckResponse>
    {
		public ChatRegistrationCheckCommand(string password)
			: base(0xD8)
		{
			Request.Password = password;
		}

		public override void ProcessResponse(ChatRegistrationCheckResponse response)
		{
			// The reply content is not read. The event always reports true, the same as the mock.
			EventsManager.SendEvent(new ServerChatRegistrationCheckedEvent().Set(true));
		}

        public override void ProcessMockResponse()
		{
			EventsManager.SendEvent(new ServerChatRegistrationCheckedEvent().Set(true));
		}
    }
}
