/*
 * Relays one new inbox mail pushed by the server. The notice is logged to the Unity console, and
 * its mail is then sent as a one-element list in the inbox update event that also carries larger
 * lists.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Commands
{
    public class NewMailInboxServerNotice : ServerNotice<NewInboxMail>
    {
        public NewMailInboxServerNotice() : base(153)
        {
        }
        
        public override void ProcessNotice(NewInboxMail response)
        {
            Debug.Log(response);
            EventsManager.SendEvent(new ServerMailInboxUpdatedEvent().Set(new System.Collections.Generic.List<InboxMail>() { response.Mail }));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
