/*
 * Turns mail-related UI events into server commands, one handler per event type. The branching
 * handlers choose among commands using fields on the event: report type, mail category, the
 * alliance and reply flags, or the save state. It also announces a debug-tools button that asks
 * the server for system mails. Listeners are registered in AddListeners and dropped in
 * RemoveListeners, which the base class calls from StartListening and StopListening.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
    public class MailNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners()
                .Add<GetMailsRequestEvent>(OnGetMailsRequestEvent)
                .Add<ReadMailRequestEvent>(OnReadMailRequestEvent)
                .Add<SendMailRequestEvent>(OnSendMailRequestEvent)
                .Add<DeleteMailRequestEvent>(OnDeleteMailRequestEvent)
                .Add<GetReportDetailsRequestEvent>(OnGetReportDetailsRequestEvent)
                .Add<GetSystemMailDetailsRequestEvent>(OnGetSystemMailDetailsRequestEvent)
                .Add<GetPlayerMailDetailsRequestEvent>(OnGetPlayerMailDetailsRequestEvent)
                .Add<SaveMailRequestEvent>(OnSaveMailRequestEvent);

            // The button is announced each time listeners are added, and pressing it runs
            // CheatSystemMails.
            EventsManager.SendEvent(new AddDebugToolsButton("Mail/Get System Mails", CheatSystemMails));
        }

        private void CheatSystemMails()
        {
            SendCommand(new CheatSystemMailsCommand());
        }

        private void OnGetSystemMailDetailsRequestEvent(GetSystemMailDetailsRequestEvent eventData)
        {
            SendCommand(new GetSystemMailDetailsCommand(eventData.MailData));
        }

        private void OnGetReportDetailsRequestEvent(GetReportDetailsRequestEvent eventData)
        {
            // Report, Scouting and BossReport share the march-returned details command, and
            // Occupation and CraftingComplete each get their own command; every other report type
            // falls through to the battle-report request.
            if (eventData.ReportType == ReportType.Report ||
                eventData.ReportType == ReportType.Scouting ||
                eventData.ReportType == ReportType.BossReport)
            {
                SendCommand(new GetMarchReturnedDetailsCommand(eventData.MailData));
            }
            else if (eventData.ReportType == ReportType.Occupation)
            {
                SendCommand(new GetOccupationDetailsCommand(eventData.MailData));
            }
            else if (eventData.ReportType == ReportType.CraftingComplete)
            {
                SendCommand(new GetCraftingCompleteDetailsCommand(eventData.MailData));
            }
            else
            {
                SendCommand(new GetBattleReportDetailsCommand(eventData.MailData));
            }
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnGetMailsRequestEvent(GetMailsRequestEvent eventData)
        {
            SendCommand(new UpdateMailsCommand(eventData.Categories));
        }

        private void OnReadMailRequestEvent(ReadMailRequestEvent eventData)
        {
            SendCommand(new ReadMailCommand(eventData.MailIds, eventData.MailCategory));
        }

        private void OnDeleteMailRequestEvent(DeleteMailRequestEvent eventData)
        {
            // Deleting from the Saved category unsaves the mails instead of deleting them.
            // UnsaveMailCommand takes mail objects rather than ids, so the ids are first resolved
            // through MailSystem for that category.
            if (eventData.MailCategory == Category.Saved)
            {
                SendCommand(
                    new UnsaveMailCommand(Systems.Get<MailSystem>().GetMailsByTypeAndIds(eventData.MailCategory,
                        eventData.MailIds)));
            }
            else
            {
                SendCommand(new DeleteMailCommand(eventData.MailIds, eventData.MailCategory));
            }
        }

        private void OnSendMailRequestEvent(SendMailRequestEvent eventData)
        {
            // Two flags pick one of four commands: alliance or single player, and a new mail when
            // ReplyToMail is null or a reply otherwise. For example, SendToAlliance true with
            // ReplyToMail set gives ReplyAlliancePlayerMailCommand.
            if (eventData.SendToAlliance)
            {
                if (eventData.ReplyToMail == null)
                {
                    SendCommand(new SendAlliancePlayerMailCommand(eventData));
                }
                else
                {
                    SendCommand(new ReplyAlliancePlayerMailCommand(eventData));
                }
            }
            else
            {
                if (eventData.ReplyToMail == null)
                {
                    SendCommand(new SendPlayerMailCommand(eventData));
                }
                else
                {
                    SendCommand(new ReplyPlayerMailCommand(eventData));
                }
            }
        }

        private void OnGetPlayerMailDetailsRequestEvent(GetPlayerMailDetailsRequestEvent eventData)
        {
            SendCommand(new GetPlayerMailDetailsCommand(eventData.MailData));
        }

        private void OnSaveMailRequestEvent(SaveMailRequestEvent eventData)
        {
            // State true saves the mails and false unsaves them, using the same UnsaveMailCommand
            // as deletion from the Saved category.
            if (eventData.State)
            {
                SendCommand(new SaveMailCommand(eventData.Mails));
            }
            else
            {
                SendCommand(new UnsaveMailCommand(eventData.Mails));
            }
        }
    }
}
