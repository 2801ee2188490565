/*
 * Sends the email-confirmation cheat request; the only client-side handling is throwing a
 * CommandException when the server reports an error.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Millenium.Network.Exceptions;

    using ElroRia.Moonshots.CoreNetwork;

    using Com.Elroria.Millennium.Protobuf.Account;

    /// <summary>
    /// Command to confirm the email cheat.
    /// </summary>
    public class ConfirmEmailCheatCommand : ClientServerCommand<ConfirmEmailCheatRequest, ConfirmEmailCheatResponse>
    {
        public ConfirmEmailCheatCommand() : base(524)
        {
        }
        
        public override void ProcessResponse(ConfirmEmailCheatResponse response)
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
