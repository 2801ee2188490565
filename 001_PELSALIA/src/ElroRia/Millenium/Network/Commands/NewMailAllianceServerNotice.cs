/*
 * Relays a single new alliance mail header pushed by the server. The whole notice is written to
 * the Unity log, and its mail is wrapped in a one-element list so that listeners get the same
 * list-shaped event used for batches.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Commands
{
    public class NewMailAllianceServerNotice : ServerNotice<NewAllianceMail>
    {
        public NewMailAllianceServerNotice() : base(210)
        {
        }
        
        public override void ProcessNotice(NewAllianceMail response)
        {
            Debug.Log(response);
            EventsManager.SendEvent(new ServerMailAllianceUpdatedEvent().Set(new System.Collections.Generic.List<PlayerMailHeader>() { response.AllianceMail }));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
