/*
 * Asks the server to resend the account's confirmation email; the request carries no fields. A
 * successful reply raises no event. An error reply opens the error dialog and throws a
 * CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class ResendConfirmEmailCommand : ClientServerCommand<ResendConfirmEmailRequest, ResendConfirmEmailResponse>
    {
        public ResendConfirmEmailCommand() : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_RESEND_CONFIRM_EMAIL_REQ))
        {

        }

        public override void ProcessResponse(ResendConfirmEmailResponse response)
        {
            if (response.Error != null)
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
