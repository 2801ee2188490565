/*
 * Relays one new notice mail pushed by the server. The notice is logged to the Unity console, and
 * its mail is then sent as a one-element list in the notices update event that also carries larger
 * lists.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Commands
{
    public class NewMailNoticeServerNotice : ServerNotice<NewNotice>
    {
        public NewMailNoticeServerNotice() : base(154)
        {
        }
        
        public override void ProcessNotice(NewNotice response)
        {
            Debug.Log(response);
            EventsManager.SendEvent(new ServerMailNoticesUpdatedEvent().Set(new System.Collections.Generic.List<NoticeMail>() { response.Notice }));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
