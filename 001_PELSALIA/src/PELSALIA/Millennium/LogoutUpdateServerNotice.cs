/*
 * Turns a logout notice into a logout event with the LoggedInOnAnotherDevice reason. If the notice
 * carries an error, nothing is sent. ProcessMockResponse skips that error check and always sends
 * the event.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class LogoutUpdateServerNotice : ServerNotice<LogoutUpdateNotice>
    {
        public LogoutUpdateServerNotice() : base(205)
        {
        
        }
    
        public override void ProcessNotice(LogoutUpdateNotice response)
        {
            if (response.Error != null)
            {
                // Never aknowledged and just send because of game startup problem
                return;
            }    
            
            SendLogoutEvent();
        }
        
        private static void SendLogoutEvent()
        {
            EventsManager.SendEvent(new ServerLogoutUpdateNoticeEvent().Set(ServerLogoutUpdateNoticeEvent.LogoutReason.LoggedInOnAnotherDevice));
        }

        public override void ProcessMockResponse()
        {
            SendLogoutEvent();
        }
    }
}
