/*
 * Passes a newly arrived system mail header to listeners. The single header is wrapped in a
 * one-item list because the mail-updated event is set from a list of headers. Each notice produces
 * exactly one event.
 */
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Mail;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
    /// <summary>
    /// New Mail system server notice
    /// </summary>
    public class NewMailSystemServerNotice : ServerNotice<NewSystemMail> {
        public NewMailSystemServerNotice() : base(158) { }

        public override void ProcessNotice(NewSystemMail response) {
            LogNotice(response);
            UnityEngine.Debug.Log(response);
            /* invoke the event */
            ServerMailSystemUpdatedEvent mailSystemUpdatedEvent = new ServerMailSystemUpdatedEvent ();
			// The list holds exactly one header, the one from this notice.
			List<SystemMailHeader> mailListHeader = new List<SystemMailHeader> ();
			mailListHeader.Add (response.SystemMail);
			EventsManager.SendEvent<ServerMailSystemUpdatedEvent> (mailSystemUpdatedEvent.Set (mailListHeader));
        }

        /// <summary>
        /// Left empty, so no mock data is produced for this notice.
        /// </summary>
        public override void ProcessMockResponse() {
        }
    }
}
