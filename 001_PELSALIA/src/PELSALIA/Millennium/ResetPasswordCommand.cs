/*
 * Requests a password reset for the given email. On success it raises a succeeded event with the
 * email read back from the request. On error it opens the dialog and throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{

    public class ResetPasswordCommand : ClientServerCommand<ResetPasswordRequest, ResetPasswordResponse>
    {
        public ResetPasswordCommand(string email) : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_RESET_PASSWORD_REQ))
        {
            Request.Email = email;
        }

        public override void ProcessResponse(ResetPasswordResponse response)
        {
            if (response.Error == null)
            {
                // The email comes from Request, so it is the address the caller passed in.
                EventsManager.SendEvent(new ResetPasswordSucceedEvent(Request.Email));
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
