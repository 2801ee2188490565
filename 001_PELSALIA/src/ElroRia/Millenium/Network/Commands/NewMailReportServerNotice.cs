/*
 * Relays one new report mail pushed by the server. The notice is logged to the Unity console, and
 * its mail is then sent as a one-element list in the reports update event that also carries larger
 * lists.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Commands
{
    public class NewMailReportServerNotice : ServerNotice<NewReport>
    {
        public NewMailReportServerNotice() : base(149)
        {
        }
        
        public override void ProcessNotice(NewReport response)
        {
            Debug.Log(response);
            EventsManager.SendEvent(new ServerMailReportsUpdatedEvent().Set(new System.Collections.Generic.List<ReportMail>() { response.Mail }));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
