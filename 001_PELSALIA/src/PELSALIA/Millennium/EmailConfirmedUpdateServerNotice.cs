/*
 * Reacts to the server's confirmation of the account email by raising an EmailConfirmedEvent with
 * no payload. Nothing from the notice itself is read.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class EmailConfirmedUpdateServerNotice : ServerNotice<EmailConfirmedUpdateNotice>
    {
        public EmailConfirmedUpdateServerNotice() : base(183)
        {

        }
    
        public override void ProcessNotice(EmailConfirmedUpdateNotice response)
        {
            EventsManager.SendEvent<EmailConfirmedEvent>(null);              
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
