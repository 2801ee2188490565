/*
 * Asks the server whether a device id is already bound to an account and broadcasts the answer as
 * an AccountExistsForDeviceIdEvent. A server error throws a CommandException without showing a
 * dialog.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Millenium.Network.Exceptions;

    using ElroRia.Moonshots.CoreNetwork;

    using ElroRia.Moonshots.Shared;

    using Com.Elroria.Millennium.Protobuf.Account;

    /// <summary>
    /// Command to check if the selected device is currently bound to an account.
    /// </summary>
    public class AccountExistsForDeviceIdCommand : ClientServerCommand<AccountExistsForDeviceIdRequest, AccountExistsForDeviceIdResponse>
    {
        public AccountExistsForDeviceIdCommand(string deviceId) : base(187)
        {
            Request.DeviceId = deviceId;
        }
        
        public override void ProcessResponse(AccountExistsForDeviceIdResponse response)
        {
            if (response.Error == null)
            {
                // The event carries only the server's Exists flag.
                EventsManager.SendEvent(new AccountExistsForDeviceIdEvent(response.Exists));
            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
