/*
 * Requests mails for a list of categories and fans the response out into one event per mail group,
 * in fixed order: reports, inbox, notices, alliance, then saved. A group's event is sent only when
 * that group is non-null and has at least one entry, so listeners of an empty group receive no
 * event at all. A server error becomes a CommandException and no group events are sent.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class UpdateMailsCommand : ClientServerCommand<GetMailsRequest, GetMailsResponse>
    {
        public UpdateMailsCommand(List<Com.Elroria.Millennium.Protobuf.Mail.Category> mailCategories)
            : base((int)CommandId.GetMails)
        {
            Request.Category = mailCategories;
        }

        public override void ProcessResponse(GetMailsResponse response)
        {
            if (response.Error == null)
            {
                // Each group uses the same null-and-count guard. For example, a response with 3
                // inbox mails and an empty Reports list raises only ServerMailInboxUpdatedEvent.
                if (response.Reports != null && response.Reports.Count > 0)
                {
                    Moonshots.Shared.EventsManager.SendEvent(
                        new ServerMailReportsUpdatedEvent().Set(response.Reports));
                }

                if (response.InboxMails != null && response.InboxMails.Count > 0)
                {
                    Moonshots.Shared.EventsManager.SendEvent(
                        new ServerMailInboxUpdatedEvent().Set(response.InboxMails));
                }

                if (response.Notices != null && response.Notices.Count > 0)
                {
                    Moonshots.Shared.EventsManager.SendEvent(
                        new ServerMailNoticesUpdatedEvent().Set(response.Notices));
                }

                if (response.AllianceMails != null && response.AllianceMails.Count > 0)
                {
                    Moonshots.Shared.EventsManager.SendEvent(
                        new ServerMailAllianceUpdatedEvent().Set(response.AllianceMails));
                }

                if (response.SavedMails != null && response.SavedMails.Count > 0)
                {
                    Moonshots.Shared.EventsManager.SendEvent(
                        new ServerMailSavedUpdatedEvent().Set(response.SavedMails));
                }

            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
