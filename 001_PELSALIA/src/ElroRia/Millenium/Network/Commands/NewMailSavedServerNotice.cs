/*
 * Relays one newly saved mail pushed by the server. The notice is logged to the Unity console, and
 * its SavedMails entry is then sent as a one-element list in the saved-mail update event.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Commands
{
    public class NewMailSavedServerNotice : ServerNotice<NewSavedMail>
    {
        public NewMailSavedServerNotice() : base(214)
        {
        }
        
        public override void ProcessNotice(NewSavedMail response)
        {
            Debug.Log(response);
            EventsManager.SendEvent(new ServerMailSavedUpdatedEvent().Set(new System.Collections.Generic.List<SavedMail>() { response.SavedMails }));

        }

        public override void ProcessMockResponse()
        {
        }
    }
}
