/*
 * Sends a logout request with no fields and ignores a successful reply. An error reply throws a
 * CommandException without opening an error dialog, unlike most of the commands here.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class LogoutCommand : ClientServerCommand<LogoutRequest, LogoutResponse>
    {
        public LogoutCommand() : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_LOGOUT_REQ))
        {
        }

        public override void ProcessResponse(LogoutResponse response)
        {
            if (response.Error != null)
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            
        }
    }
}
