/*
 * Turns a kick notice into a logout event with the PlayerBanned reason, without reading the
 * notice's contents. ProcessMockResponse sends the same event, so mock and live runs behave alike.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class KickUpdateServerNotice : ServerNotice<KickUpdateNotice>
    {
        public KickUpdateServerNotice() : base(113)
        {

        }

        public override void ProcessNotice(KickUpdateNotice response)
        {
            SendLogoutEvent();
        }
        
        private static void SendLogoutEvent()
        {
            EventsManager.SendEvent(new ServerLogoutUpdateNoticeEvent().Set(ServerLogoutUpdateNoticeEvent.LogoutReason.PlayerBanned));
        }
        
        public override void ProcessMockResponse()
        {
            SendLogoutEvent();
        }
    }
}
