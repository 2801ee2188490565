// Stand-in for the game's server: player mail (mail lists, read, delete, send, reply, details,
// save), answered from the mails the players hold in the World; a new mail or reply is pushed to
// its participants, its writer too (NewInboxMail notice, NewAllianceMail for alliance mail). Battle
// reports: a battle the server resolves reports to both sides (NewReport notice), read, deleted, saved and detailed on
// demand (a scout report's details too, an occupation's, and a timed crafting's report, its equipment).
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots;

namespace GameServer
{
    public static class MailHandlers
    {
        private const int NewInboxMailNotice = 153;
        private const int NewAllianceMailNotice = 210;
        private const int DeleteMail = 151;
        private const int GetPlayerMailDetails = 158;
        private const int NewReportNotice = 149;
        private const int GetBattleReport = 150;
        private const int GetReturningMarchReport = 156;
        private const int GetOccupationReport = 155;
        private const int GetCraftingCompleteReport = 192;
        /// <summary>
        /// The error the compose screen shows as the receiver being outside the sender's alliance.
        /// </summary>
        private const ErrorCodes DifferentAlliance = (ErrorCodes)884;

        /// <summary>
        /// A player's new mail: held by each participant (its receivers and its sender), who is told of it if online.
        /// </summary>
        public static MailThread Deliver(Server server, PlayerState sender, List<PlayerState> receivers, string subject, string text, Category category, List<WorldMapPosition> coordinates = null, List<WorldMapBookmark> bookmarks = null)
        {
            MailThread thread = server.World.SendMail(sender, receivers, subject, text, category, coordinates, bookmarks);
            TellParticipants(server, thread, category);
            return thread;
        }

        /// <summary>Each participant of the thread (its writer too) is told of its newest message, if online.</summary>
        private static void TellParticipants(Server server, MailThread thread, Category category)
        {
            foreach (long id in thread.Participants)
            {
                PlayerState participant = server.World.Find(id);
                PlayerMailHeader header = server.World.ToHeader(participant.FindMail(thread.Id));
                if (category == Category.Alliance)
                    server.PushTo(participant, NewAllianceMailNotice, new NewAllianceMail { AllianceMail = header }.ToBytes());
                else
                    server.PushTo(participant, NewInboxMailNotice, new NewInboxMail { Mail = new InboxMail { PlayerMailHeader = header } }.ToBytes());
            }
        }

        /// <summary>
        /// A battle at a defender's base (or with a march of the defender's, its units): the report of it goes to both sides, told if online
        /// (a rally's participants beside its leader, the marches stationed there beside the defender; a mercenary base, no defender, is named by defenderName); the attacker's lists what its march looted.
        /// Its id is handed back, for the battle's notice (MailId).
        /// </summary>
        public static string ReportBattle(Server server, World.ServerMarch march, PlayerState defender, bool attackerWon, double attackerLeft, double defenderLeft, Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition position, Dictionary<int, long> defending = null,
            List<Com.Elroria.Millennium.Protobuf.Marches.MarchData> beside = null, ScenarioType scenario = ScenarioType.PLAYER_BASE_ATTACK, string defenderName = null, List<Com.Elroria.Millennium.Protobuf.Marches.MarchData> supporting = null)
        {
            List<KeyValuePair<PlayerState, BattleReportEntry>> reports = server.World.ReportBattle(march.Owner, march.March.MarchData.PrivateData.Army.Units, defender, defending ?? defender.Units,
                attackerWon, attackerLeft, defenderLeft, position, march.March.MarchData.Id, beside, scenario, defenderName, supporting);
            reports[0].Value.Details.BattleReports[0].ConsumablesAwarded.AddRange(march.Looted);
            foreach (KeyValuePair<PlayerState, BattleReportEntry> report in reports)
                PushReport(server, report.Key, report.Value);
            return reports[0].Value.Header.Id;
        }

        /// <summary>A report the world made for the player (a scout's, an occupation's, a returning march's or delivery's, a timed crafting's): the player is told (NewReport notice).</summary>
        public static void PushReport(Server server, PlayerState player, BattleReportEntry report)
        {
            server.PushTo(player, NewReportNotice, new NewReport { Mail = server.World.ToHeader(report) }.ToBytes());
        }

        public static void Register(Server server)
        {
            World world = server.World;

            server.On<GetMailsRequest>((int)CommandId.GetMails, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetMailsResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // Notices and system mail are made by game events this server does not run, so
                // only players' mail and the reports of its battles are held.
                GetMailsResponse response = new GetMailsResponse
                {
                    Category = request.Category,
                    Reports = new List<ReportMail>(),
                    InboxMails = new List<InboxMail>(),
                    Notices = new List<NoticeMail>(),
                    AllianceMails = new List<PlayerMailHeader>(),
                    SavedMails = new List<SavedMail>()
                };
                List<Category> categories = request.Category ?? new List<Category>();
                foreach (BattleReportEntry report in session.Player.Reports)
                {
                    if (categories.Contains(Category.Report) && !report.SavedOnly)
                        response.Reports.Add(world.ToHeader(report));
                    if (categories.Contains(Category.Saved) && report.Header.Saved)
                        response.SavedMails.Add(new SavedMail { Report = world.ToHeader(report) });
                }
                foreach (MailEntry entry in session.Player.Mails)
                {
                    if (categories.Contains(entry.Category) && entry.Category == Category.Inbox)
                        response.InboxMails.Add(new InboxMail { PlayerMailHeader = world.ToHeader(entry) });
                    else if (categories.Contains(entry.Category) && entry.Category == Category.Alliance)
                        response.AllianceMails.Add(world.ToHeader(entry));
                    if (categories.Contains(Category.Saved) && entry.Saved)
                        response.SavedMails.Add(entry.Category == Category.Alliance
                            ? new SavedMail { AllianceMail = world.ToHeader(entry) }
                            : new SavedMail { InboxMail = new InboxMail { PlayerMailHeader = world.ToHeader(entry) } });
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<MarkMailAsReadRequest>((int)CommandId.ReadMail, (session, request) =>
            {
                if (request.Category == Category.Report)
                {
                    List<BattleReportEntry> reports;
                    ErrorMessage refused = FindReports(session, request.MailId, out reports);
                    if (refused != null)
                        return Reply.Fail(new MarkMailAsReadResponse { Error = refused }.ToBytes());
                    foreach (BattleReportEntry report in reports)
                        report.Header.Read = true;
                    return Reply.Ok(new MarkMailAsReadResponse().ToBytes());
                }
                List<MailEntry> entries;
                List<BattleReportEntry> saved = new List<BattleReportEntry>();
                ErrorMessage error = FindMails(session, request.MailId, request.Category, out entries, saved);
                if (error != null)
                    return Reply.Fail(new MarkMailAsReadResponse { Error = error }.ToBytes());
                foreach (MailEntry entry in entries)
                    entry.Read = true;
                foreach (BattleReportEntry report in saved)
                    report.Header.Read = true;
                return Reply.Ok(new MarkMailAsReadResponse().ToBytes());
            });

            server.On<DeleteMailRequest>(DeleteMail, (session, request) =>
            {
                if (request.Category == Category.Report)
                {
                    List<BattleReportEntry> reports;
                    ErrorMessage refused = FindReports(session, request.MailId, out reports);
                    if (refused != null)
                        return Reply.Fail(new DeleteMailResponse { Error = refused }.ToBytes());
                    // A saved report leaves its tab only: it stays on the Saved list.
                    foreach (BattleReportEntry report in reports)
                        if (report.Header.Saved)
                            report.SavedOnly = true;
                        else
                            session.Player.Reports.Remove(report);
                    return Reply.Ok(new DeleteMailResponse().ToBytes());
                }
                List<MailEntry> entries;
                ErrorMessage error = FindMails(session, request.MailId, request.Category, out entries);
                if (error != null)
                    return Reply.Fail(new DeleteMailResponse { Error = error }.ToBytes());
                // A saved mail leaves its category only: it stays on the Saved list.
                foreach (MailEntry entry in entries)
                    if (entry.Saved)
                        entry.Category = Category.Saved;
                    else
                        session.Player.Mails.Remove(entry);
                return Reply.Ok(new DeleteMailResponse().ToBytes());
            });

            server.On<SendPlayerMailRequest>((int)CommandId.SendPlayerMail, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new SendPlayerMailResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<PlayerState> receivers = new List<PlayerState>();
                List<string> unknown = new List<string>();
                foreach (string name in request.ReceiverNames ?? new List<string>())
                {
                    PlayerState receiver = world.FindByName(name);
                    if (receiver == null)
                        unknown.Add(name);
                    else if (receiver != session.Player && !receivers.Contains(receiver))
                        receivers.Add(receiver);
                }
                ErrorMessage refused = unknown.Count > 0 ? AccountHandlers.Refused("Unknown receivers")
                    : receivers.Count == 0 ? AccountHandlers.Refused("No receiver")
                    : string.IsNullOrWhiteSpace(request.Text) ? AccountHandlers.Refused("No text")
                    : null;
                if (refused != null)
                    return Reply.Fail(new SendPlayerMailResponse { Error = refused, UnknownNames = unknown }.ToBytes());

                Deliver(server, session.Player, receivers, request.Subject, request.Text, Category.Inbox, request.Coordinates, request.WorldMapBookmarks);
                return Reply.Ok(new SendPlayerMailResponse { UnknownNames = unknown }.ToBytes());
            });

            server.On<SendAllianceMailRequest>((int)CommandId.AllianceSendMail, (session, request) =>
            {
                // The receiver is one member of the sender's alliance, or -1 (the compose widget's
                // whole alliance) for all its other members; any other id is of a different alliance.
                PlayerState sender = session.Player;
                AllianceState alliance = sender != null ? world.FindAlliance(sender.AllianceId) : null;
                PlayerState single = world.Find(request.ReceiverPlayerId);
                List<PlayerState> receivers = new List<PlayerState>();
                if (alliance != null && request.ReceiverPlayerId == -1)
                {
                    foreach (long id in alliance.Members)
                        if (id != sender.Id)
                            receivers.Add(world.Find(id));
                }
                else if (alliance != null && single != null && single != sender && single.AllianceId == alliance.Id)
                    receivers.Add(single);
                ErrorMessage error = sender == null ? AccountHandlers.NotLoggedIn()
                    : alliance == null || (receivers.Count == 0 && request.ReceiverPlayerId != -1) ? AccountHandlers.Error(DifferentAlliance, "The receiver is not in the sender's alliance")
                    : receivers.Count == 0 ? AccountHandlers.Refused("No other member")
                    : string.IsNullOrWhiteSpace(request.Text) ? AccountHandlers.Refused("No text")
                    : null;
                if (error != null)
                    return Reply.Fail(new SendAllianceMailResponse { Error = error }.ToBytes());

                Deliver(server, sender, receivers, request.Subject, request.Text, Category.Alliance, request.Coordinates, request.WorldMapBookmarks);
                return Reply.Ok(new SendAllianceMailResponse().ToBytes());
            });

            server.On<ReplyPlayerMailRequest>((int)CommandId.ReplyPlayerMail, (session, request) =>
            {
                MailEntry entry = session.Player != null ? session.Player.FindMail(request.MailId) : null;
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : entry == null ? AccountHandlers.Refused("No mail " + request.MailId)
                    : string.IsNullOrWhiteSpace(request.Text) ? AccountHandlers.Refused("No text")
                    : null;
                if (error != null)
                    return Reply.Fail(new ReplyPlayerMailResponse { Error = error }.ToBytes());

                if (!string.IsNullOrEmpty(request.ChangedSubject))
                    entry.Thread.Subject = request.ChangedSubject;
                world.Reply(session.Player, entry.Thread, request.Text, request.Coordinates, request.WorldMapBookmarks);
                TellParticipants(server, entry.Thread, Category.Inbox);
                return Reply.Ok(new ReplyPlayerMailResponse().ToBytes());
            });

            server.On<ReplyAllianceMailRequest>((int)CommandId.ReplyAllianceMail, (session, request) =>
            {
                // A reply to an alliance mail, refused (DifferentAlliance) once the player is out of
                // the alliance its first message tells.
                MailEntry entry = session.Player != null ? session.Player.FindMail(request.MailId) : null;
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : entry == null ? AccountHandlers.Refused("No mail " + request.MailId)
                    : world.FindAlliance(session.Player.AllianceId) == null || entry.Thread.Messages[0].Sender.AllianceId != session.Player.AllianceId
                        ? AccountHandlers.Error(DifferentAlliance, "Not in the mail's alliance")
                    : string.IsNullOrWhiteSpace(request.Text) ? AccountHandlers.Refused("No text")
                    : null;
                if (error != null)
                    return Reply.Fail(new ReplyAllianceMailResponse { Error = error }.ToBytes());

                world.Reply(session.Player, entry.Thread, request.Text, request.Coordinates, request.WorldMapBookmarks);
                TellParticipants(server, entry.Thread, Category.Alliance);
                return Reply.Ok(new ReplyAllianceMailResponse().ToBytes());
            });

            server.On<GetPlayerMailItemRequest>(GetPlayerMailDetails, (session, request) =>
            {
                MailEntry entry = session.Player != null ? session.Player.FindMail(request.MailId) : null;
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : entry == null ? AccountHandlers.Refused("No mail " + request.MailId) : null;
                return error != null
                    ? Reply.Fail(new GetPlayerMailItemResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetPlayerMailItemResponse { PlayerMailItem = world.ToItem(entry.Thread) }.ToBytes());
            });

            server.On<GetBattleReportRequest>(GetBattleReport, (session, request) =>
            {
                List<BattleReportEntry> reports;
                ErrorMessage error = FindReports(session, new List<string> { request.MailId }, out reports)
                    ?? (reports[0].Header.Type != ReportType.PVP ? AccountHandlers.Refused("Not a battle report") : null);
                if (error != null)
                    return Reply.Fail(new GetBattleReportResponse { Error = error }.ToBytes());
                world.ToHeader(reports[0]);
                return Reply.Ok(new GetBattleReportResponse { Report = reports[0].Details }.ToBytes());
            });

            server.On<GetReturningMarchReportRequest>(GetReturningMarchReport, (session, request) =>
            {
                List<BattleReportEntry> reports;
                ErrorMessage error = FindReports(session, new List<string> { request.MailId }, out reports)
                    ?? (reports[0].Scouting == null && reports[0].Returned == null ? AccountHandlers.Refused("Not a scout, returning march or delivery report") : null);
                if (error != null)
                    return Reply.Fail(new GetReturningMarchReportResponse { Error = error }.ToBytes());
                return Reply.Ok(new GetReturningMarchReportResponse { Report = reports[0].Returned ?? new ReturningMarchReport { Id = request.MailId, ScenarioType = reports[0].Header.ScenarioType, ScoutingReport = reports[0].Scouting } }.ToBytes());
            });

            server.On<GetOccupationReportRequest>(GetOccupationReport, (session, request) =>
            {
                List<BattleReportEntry> reports;
                ErrorMessage error = FindReports(session, new List<string> { request.MailId }, out reports)
                    ?? (reports[0].Occupation == null ? AccountHandlers.Refused("Not an occupation report") : null);
                if (error != null)
                    return Reply.Fail(new GetOccupationReportResponse { Error = error }.ToBytes());
                return Reply.Ok(new GetOccupationReportResponse { Report = reports[0].Occupation }.ToBytes());
            });

            server.On<GetCraftingCompleteReportRequest>(GetCraftingCompleteReport, (session, request) =>
            {
                List<BattleReportEntry> reports;
                ErrorMessage error = FindReports(session, new List<string> { request.MailId }, out reports)
                    ?? (reports[0].Equipment == null ? AccountHandlers.Refused("Not a crafting report") : null);
                if (error != null)
                    return Reply.Fail(new GetCraftingCompleteReportResponse { Error = error }.ToBytes());
                return Reply.Ok(new GetCraftingCompleteReportResponse { MailId = request.MailId, Equipment = reports[0].Equipment }.ToBytes());
            });

            server.On<SaveMailRequest>((int)CommandId.SaveMail, (session, request) =>
            {
                List<MailEntry> entries;
                List<BattleReportEntry> reports = new List<BattleReportEntry>();
                ErrorMessage error = FindMails(session, new List<string> { request.MailId }, request.Category, out entries, reports);
                if (error != null)
                    return Reply.Fail(new SaveMailResponse { Error = error }.ToBytes());
                foreach (MailEntry entry in entries)
                    entry.Saved = true;
                foreach (BattleReportEntry report in reports)
                    report.Header.Saved = true;
                return Reply.Ok(new SaveMailResponse().ToBytes());
            });

            server.On<DeleteSavedMailRequest>((int)CommandId.DeleteSavedMail, (session, request) =>
            {
                List<MailEntry> entries;
                List<BattleReportEntry> reports = new List<BattleReportEntry>();
                ErrorMessage error = FindMails(session, request.MailId, Category.Saved, out entries, reports);
                if (error != null)
                    return Reply.Fail(new DeleteSavedMailResponse { Error = error }.ToBytes());
                // One held on the Saved list only (deleted from its category) is gone then.
                foreach (MailEntry entry in entries)
                    if (entry.Category == Category.Saved)
                        session.Player.Mails.Remove(entry);
                    else
                        entry.Saved = false;
                foreach (BattleReportEntry report in reports)
                    if (report.SavedOnly)
                        session.Player.Reports.Remove(report);
                    else
                        report.Header.Saved = false;
                return Reply.Ok(new DeleteSavedMailResponse().ToBytes());
            });
        }

        /// <summary>
        /// The player's reports of the ids; an error when one is missing.
        /// </summary>
        private static ErrorMessage FindReports(Session session, List<string> ids, out List<BattleReportEntry> reports)
        {
            reports = new List<BattleReportEntry>();
            if (session.Player == null)
                return AccountHandlers.NotLoggedIn();
            if (ids == null || ids.Count == 0)
                return AccountHandlers.Refused("No report given");
            foreach (string id in ids)
            {
                BattleReportEntry report = session.Player.FindReport(id);
                if (report == null)
                    return AccountHandlers.Refused("No report " + id);
                reports.Add(report);
            }
            return null;
        }

        /// <summary>
        /// The player's mails of the ids, all of them in the category (Saved: saved ones of any);
        /// an error when one is missing. Where reports is given, its reports of the ids (Report: any,
        /// Saved: saved ones) go to it.
        /// </summary>
        private static ErrorMessage FindMails(Session session, List<string> ids, Category category, out List<MailEntry> entries, List<BattleReportEntry> reports = null)
        {
            entries = new List<MailEntry>();
            if (session.Player == null)
                return AccountHandlers.NotLoggedIn();
            if (ids == null || ids.Count == 0)
                return AccountHandlers.Refused("No mail given");
            foreach (string id in ids)
            {
                BattleReportEntry report = session.Player.FindReport(id);
                if (reports != null && report != null && (category == Category.Report || report.Header.Saved))
                {
                    reports.Add(report);
                    continue;
                }
                MailEntry entry = session.Player.FindMail(id);
                if (entry == null || (category == Category.Saved ? !entry.Saved : entry.Category != category))
                    return AccountHandlers.Refused("No mail " + id + " in " + category);
                entries.Add(entry);
            }
            return null;
        }
    }
}
