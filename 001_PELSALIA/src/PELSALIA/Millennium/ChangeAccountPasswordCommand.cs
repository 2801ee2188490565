/*
 * Asks the server to replace the account password with a new one. On success the new password
 * taken from the request is broadcast in a ServerChangedAccountPasswordEvent; on failure an error
 * dialog opens and a CommandException is thrown.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Millenium.Network.Utils;

    using ElroRia.Moonshots.CoreNetwork;

    using ElroRia.Moonshots.Shared;

    using Com.Elroria.Millennium.Protobuf.Account;

    /// <summary>
    /// Command to set the account password.
    /// Depends on <see cref="ChangeAccountPasswordResponse"/>.
    /// </summary>
    public class ChangeAccountPasswordCommand :
        ClientServerCommand<ChangeAccountPasswordRequest, ChangeAccountPasswordResponse>
    {
        public ChangeAccountPasswordCommand(string oldPass, string newPass) : base(47)
        {
            Request.OldPassword = oldPass;
            Request.NewPassword = newPass;
        }

        public override void ProcessResponse(ChangeAccountPasswordResponse response)
        {
            if (response.Error == null)
            {
                // The password comes from the stored request, because the response does not carry
                // it.
                EventsManager.SendEvent(new ServerChangedAccountPasswordEvent().Set(Request.NewPassword));
            }
            else
            {
                // The dialog is shown first, since the throw ends the method.
                CommandsUtils.OpenErrorDialog((response.Error));
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
