/*
 * Links an email and password to the account. Success broadcasts both credentials taken from the
 * request; failure broadcasts the email with the error, opens an error dialog and throws a
 * CommandException.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Millenium.Network.Utils;

    using ElroRia.Moonshots.CoreNetwork;

    using ElroRia.Moonshots.Shared;

    using Com.Elroria.Millennium.Protobuf.Account;

    /// <summary>
    /// The command for linking email an account.
    /// Depends on <see cref="LinkEmailResponse" />.
    /// </summary>
    public class LinkEmailCommand : ClientServerCommand<LinkEmailRequest, LinkEmailResponse>
    {
        public LinkEmailCommand(string email, string password) : base(167)
        {
            // The credentials are kept in the request, where ProcessResponse reads them back.
            Request.NewCredentials = new EmailPasswordData { Email = email, Password = password };
        }

        public override void ProcessResponse(LinkEmailResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new LinkEmailSucceededEvent().Set(Request.NewCredentials.Email, Request.NewCredentials.Password));
            }
            else
            {
                // The failure event is sent before the throw, so listeners hear about the failure
                // even though the exception ends processing.
                EventsManager.SendEvent(new LinkEmailFailedEvent(Request.NewCredentials.Email, response.Error));
                CommandsUtils.OpenErrorDialog((response.Error));
                throw new CommandException(response.Error, MessageId);
            }
        }
        
        public override void ProcessMockResponse()
        {
        }
    }
}
