using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{

    /// <summary>
    /// Changes the account email. The password is sent along with the new address.
    /// </summary>
    public class UpdateEmailCommand : ClientServerCommand<UpdateEmailRequest, UpdateEmailResponse>
    {
        public UpdateEmailCommand(string newEmail, string password) : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_UPDATE_EMAIL_REQ))
        {
            Request.UpdatedEmail = new EmailPasswordData { Email = newEmail, Password = password };
        }

        public override void ProcessResponse(UpdateEmailResponse response)
        {
            if (response.Error == null)
            {
                // The new address is taken from the request, not from the reply.
                EventsManager.SendEvent(new EmailUpdatedEvent(Request.UpdatedEmail.Email));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The failure event is sent with no data, as null.
                EventsManager.SendEvent<EmailUpdateFailedEvent>(null);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            
        }
    }
}
