/*
 * Keeps the player's mail in one dictionary that holds a list for each server category, and the
 * mail screens read from it. At login it clears that store and asks for every category. Each list
 * event from the server goes through AddMails, which builds the matching MailData subclass, merges
 * the mails by id, sorts them newest first and sends MailsUpdatedEvent. Read, delete, save and
 * details events change the held MailData objects in place and send their own update events. The
 * text methods fill configured texts with values taken from the mail.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.TextLink;
using UnityEngine;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// The player's mail: the mails of each category as the server sent them (reports, inbox,
    /// notices, alliance and saved mail), kept newest first, their read, saved and details state,
    /// and the texts their configuration formats for them. Asks for all mail at login.
    /// </summary>
    public class MailSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// The categories the server keeps mail in, asked for at login.
        /// </summary>
        private static readonly Category[] MailCategories = { Category.Report, Category.Inbox, Category.Notices, Category.Alliance, Category.Saved };

        /// <summary>
        /// Every text, color and lookup method below reads Config without a null check, so it must
        /// be assigned.
        /// </summary>
        [SerializeField] public MailConfiguration Config;
        [SerializeField] private bool _isBadWordsEnabled = true;

        /// <summary>
        /// Lists are created only by GetMailsByType, so a missing key means nothing has been asked
        /// for or received in that category yet; Newmessages never becomes a key because
        /// ListCategory maps it to Inbox.
        /// </summary>
        private readonly Dictionary<Category, List<MailData>> _mails = new Dictionary<Category, List<MailData>>();

        public bool IsBadWordsEnabled { get { return _isBadWordsEnabled; } }

        /// <summary>
        /// Text the player copied from a mail, pasted into the compose screen.
        /// </summary>
        public string MessageBuffer { get; private set; }

        public void AwakeSystem()
        {
        }

        public void PostAwakeSystem()
        {
            // Each list event goes to AddMails with a factory for its category. Every report
            // details event goes to OnReportDetails, whose type argument comes from the event's
            // Details type and has to match the report's MailReportData<T>.
            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccess)
                .Add<ServerMailReportsUpdatedEvent>(e => AddMails(Category.Report, e.Mails, CreateReportData))
                .Add<ServerMailInboxUpdatedEvent>(e => AddMails(Category.Inbox, e.Mails, mail => CreateInboxData(mail, Category.Inbox)))
                .Add<ServerMailNoticesUpdatedEvent>(e => AddMails(Category.Notices, e.Mails, mail => new MailNoticeData(mail, Category.Notices)))
                .Add<ServerMailAllianceUpdatedEvent>(e => AddMails(Category.Alliance, e.Mails, mail => new MailPlayerData(mail, Category.Alliance)))
                .Add<ServerMailSavedUpdatedEvent>(e => AddMails(Category.Saved, e.Mails, CreateHeldSavedData))
                .Add<ServerReadMailEvent>(OnServerReadMail)
                .Add<ServerDeleteMailEvent>(OnServerDeleteMail)
                .Add<ServerSaveMailEvent>(OnServerSaveMail)
                .Add<ServerPlayerMailDetailsUpdatedEvent>(OnServerPlayerMailDetails)
                .Add<ServerSystemMailDetailsUpdatedEvent>(OnServerSystemMailDetails)
                .Add<ServerBattleReportDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details))
                .Add<ServerScoutingDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details))
                .Add<ServerDeliveryReturnedDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details))
                .Add<ServerMarchReturnedDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details))
                .Add<ServerOccupationDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details))
                .Add<ServerCraftingCompleteDetailsUpdatedEvent>(e => OnReportDetails(e.MailData, e.Details));
        }

        private void OnDestroy()
        {
            // Removes every listener on this object, including the ones added in PostAwakeSystem.
            this.Listeners().RemoveAll();
        }

        private void OnLoginSuccess(LoginSuccessEvent eventData)
        {
            // Clearing before the new request keeps a second login from mixing old mail with the
            // lists that come back.
            _mails.Clear();
            // MailCategories lists Saved last; CreateHeldSavedData can only match saved mail
            // against lists that already arrived.
            EventsManager.SendEvent(new GetMailsRequestEvent().Set(new List<Category>(MailCategories)));
        }

        #region Mail lists

        /// <summary>
        /// Newest first. The inbox badge's category (new messages) stands for the inbox.
        /// </summary>
        public List<MailData> GetMailsByType(Category category)
        {
            List<MailData> mails;
            // A missing list is created and stored, so callers always get the live list, and
            // AddMails, delete and save change it directly.
            if (!_mails.TryGetValue(ListCategory(category), out mails))
            {
                mails = new List<MailData>();
                _mails[ListCategory(category)] = mails;
            }
            return mails;
        }

        public List<MailData> GetMailsByTypeAndIds(Category category, List<string> mailIds)
        {
            // List.Contains is linear, so this costs mails times ids comparisons.
            return GetMailsByType(category).FindAll(mail => mailIds.Contains(mail.MailId));
        }

        public int GetUnreadMailsCountByCategory(Category category)
        {
            return GetMailsByType(category).FindAll(mail => !mail.IsRead).Count;
        }

        /// <summary>
        /// Saved mails are copies of mails of the other categories, so they are not counted again.
        /// </summary>
        public int GetTotalUnreadMails()
        {
            int unread = 0;
            // Each key passed on already exists, so GetMailsByType adds nothing to _mails while it
            // is being enumerated, which would throw.
            foreach (KeyValuePair<Category, List<MailData>> mails in _mails)
            {
                if (mails.Key != Category.Saved)
                    unread += GetUnreadMailsCountByCategory(mails.Key);
            }
            return unread;
        }

        private static Category ListCategory(Category category)
        {
            // The new-messages badge reads the inbox list, so its count is the inbox's unread
            // count.
            if (category == Category.Newmessages)
                return Category.Inbox;
            return category;
        }

        /// <summary>
        /// A player mail already held takes the new one's header (UpdateHeader), so that the screens
        /// showing it keep it, and its Saved mail takes it too; any other mail held is replaced by the
        /// new one. The list is sorted newest first again.
        /// </summary>
        private void AddMails<T>(Category category, List<T> received, System.Func<T, MailData> create)
        {
            List<MailData> mails = GetMailsByType(category);
            for (int i = 0; i < received.Count; i++)
            {
                // Factories return null for inbox mail with neither header and for saved mail with
                // no content; such entries are skipped.
                MailData mail = create(received[i]);
                if (mail == null)
                    continue;
                // A held player mail object stays in the list and only takes the new header, so
                // the screens that reference it see the change; the Saved entry with the same id,
                // if it is player mail, takes the header too.
                if (mails.Find(old => old.MailId == mail.MailId) is MailPlayerData held)
                {
                    held.UpdateHeader(((MailPlayerData)mail).ShortData);
                    (GetMailsByType(Category.Saved).Find(saved => saved.MailId == held.MailId) as MailPlayerData)?.UpdateHeader(held.ShortData);
                    continue;
                }
                // Any other held mail with this id is dropped before the new one is added; if one
                // batch carries the same id twice, the last one is kept.
                mails.RemoveAll(old => old.MailId == mail.MailId);
                mails.Add(mail);
            }
            // Sorts by descending Timestamp, e.g. 5, 9, 7 becomes 9, 7, 5; Sort is not stable, so
            // mails with equal timestamps may swap.
            mails.Sort((a, b) => b.Timestamp.CompareTo(a.Timestamp));
            // The event carries the live list, not a copy.
            EventsManager.SendEvent(new MailsUpdatedEvent().Set(mails, category));
        }

        private static MailData CreateInboxData(InboxMail mail, Category category)
        {
            // When both headers are set, the player header is used.
            if (mail.PlayerMailHeader != null)
                return new MailPlayerData(mail.PlayerMailHeader, category);
            if (mail.SystemMailHeader != null)
                return new MailSystemInboxData(mail.SystemMailHeader, category);
            return null;
        }

        private static MailData CreateSavedData(SavedMail mail)
        {
            // The first non-null field decides, checked as report, inbox, notice, alliance.
            if (mail.Report != null)
                return CreateReportData(mail.Report, Category.Saved);
            if (mail.InboxMail != null)
                return CreateInboxData(mail.InboxMail, Category.Saved);
            if (mail.Notice != null)
                return new MailNoticeData(mail.Notice, Category.Saved);
            if (mail.AllianceMail != null)
                return new MailPlayerData(mail.AllianceMail, Category.Saved);
            return null;
        }

        /// <summary>
        /// A saved mail another list already holds (the Saved list comes last at login) is made over
        /// that mail's header, so reading or unsaving either marks both; else over its own.
        /// </summary>
        private MailData CreateHeldSavedData(SavedMail mail)
        {
            // The mail is built from the saved entry first so its id can be compared with the
            // other lists.
            MailData saved = CreateSavedData(mail);
            if (saved != null)
                foreach (KeyValuePair<Category, List<MailData>> mails in _mails)
                {
                    // The Saved list is skipped so that a saved mail never matches itself.
                    MailData held = mails.Key == Category.Saved ? null : mails.Value.Find(other => other.MailId == saved.MailId);
                    if (held != null)
                        return CreateSavedData(held);
                }
            return saved;
        }

        /// <summary>
        /// A mail saved in this session gets its own Saved mail over the same header, as the login's,
        /// and with its time (the header's age is the one it came with).
        /// </summary>
        private static MailData CreateSavedData(MailData mail)
        {
            MailData saved;
            // Anything that is not a report, system or notice mail is cast to player mail, so
            // callers must pass one of these four kinds.
            if (mail is MailData<ReportMail> report)
                saved = CreateReportData(report.ShortData, Category.Saved);
            else if (mail is MailData<SystemMailHeader> system)
                saved = new MailSystemInboxData(system.ShortData, Category.Saved);
            else if (mail is MailData<NoticeMail> notice)
                saved = new MailNoticeData(notice.ShortData, Category.Saved);
            else
                saved = new MailPlayerData(((MailData<PlayerMailHeader>)mail).ShortData, Category.Saved);
            // The copy takes the source mail's time, so it sorts in the Saved list by that time.
            saved.Timestamp = mail.Timestamp;
            return saved;
        }

        /// <summary>
        /// Single-argument overload so the reports listener can pass a method group.
        /// </summary>
        private static MailData CreateReportData(ReportMail report)
        {
            return CreateReportData(report, Category.Report);
        }

        /// <summary>
        /// The report's class follows the details the server gives for its type: scouting,
        /// occupation and crafting reports have their own; a march that returned is a delivery
        /// for a supply, else a returning march; the others are battles.
        /// </summary>
        private static MailData CreateReportData(ReportMail report, Category category)
        {
            // Scouting, occupation and crafting map directly; Report and BossReport types depend
            // on the scenario; every other type, including new ones, becomes a battle report.
            switch (report.Type)
            {
                case ReportType.Scouting:
                    return new MailScoutReportData(report, category);
                case ReportType.Occupation:
                    return new MailOccupationReportData(report, category);
                case ReportType.CraftingComplete:
                    return new MailCraftingReportData(report, category);
                case ReportType.Report:
                case ReportType.BossReport:
                    // Supply scenarios are deliveries; e.g. a Report with ScenarioType.Supply
                    // gives MailDeliveryReportData.
                    return report.ScenarioType == ScenarioType.Supply
                        ? new MailDeliveryReportData(report, category)
                        : new MailReturningMarchReportData(report, category);
                default:
                    return new MailBattleReportData(report, category);
            }
        }

        private void OnServerReadMail(ServerReadMailEvent eventData)
        {
            // Only held mails are marked; ids not held are ignored, but the event passes on every
            // id from the server.
            List<MailData> mails = GetMailsByTypeAndIds(eventData.MailCategory, eventData.MailIds);
            for (int i = 0; i < mails.Count; i++)
                mails[i].Read();
            // The unread count is read after the marking, so it already reflects this read.
            EventsManager.SendEvent(new MailsReadUpdateEvent().Set(eventData.MailIds, eventData.MailCategory,
                GetUnreadMailsCountByCategory(eventData.MailCategory)));
        }

        private void OnServerDeleteMail(ServerDeleteMailEvent eventData)
        {
            List<MailData> mails = GetMailsByType(eventData.MailCategory);
            // Ids not held are ignored; the event sends the list even when nothing was removed.
            mails.RemoveAll(mail => eventData.MailIds.Contains(mail.MailId));
            EventsManager.SendEvent(new MailsUpdatedEvent().Set(mails, eventData.MailCategory));
        }

        /// <summary>
        /// A saved mail is listed under Saved as well; unsaving removes it from there (the
        /// server's delete of the saved copy, sent before, has already sent the Saved list).
        /// </summary>
        private void OnServerSaveMail(ServerSaveMailEvent eventData)
        {
            List<MailData> saved = GetMailsByType(Category.Saved);
            for (int i = 0; i < eventData.MailData.Count; i++)
            {
                MailData mail = eventData.MailData[i];
                // Save is called on the event's own MailData objects.
                mail.Save(eventData.State);
                // Any held saved entry with this id is removed first, so saving twice does not
                // list the mail twice.
                saved.RemoveAll(old => old.MailId == mail.MailId);
                if (eventData.State)
                    saved.Add(CreateSavedData(mail));
            }
            saved.Sort((a, b) => b.Timestamp.CompareTo(a.Timestamp));
            // MailsUpdatedEvent is sent only when saving; MailSaveUpdateEvent is sent in both
            // cases.
            if (eventData.State)
                EventsManager.SendEvent(new MailsUpdatedEvent().Set(saved, Category.Saved));
            EventsManager.SendEvent(new MailSaveUpdateEvent());
        }

        private void OnServerPlayerMailDetails(ServerPlayerMailDetailsUpdatedEvent eventData)
        {
            // Mail of another kind is ignored without an event.
            MailPlayerData mail = eventData.MailData as MailPlayerData;
            if (mail == null)
                return;
            mail.UpdateDetails(eventData.Details);
            EventsManager.SendEvent(new PlayerMailDetailsUpdatedEvent().Set(mail));
        }

        private void OnServerSystemMailDetails(ServerSystemMailDetailsUpdatedEvent eventData)
        {
            MailSystemInboxData mail = eventData.MailData as MailSystemInboxData;
            if (mail == null)
                return;
            mail.UpdateDetails(eventData.Details);
            EventsManager.SendEvent(new SystemMailDetailsUpdatedEvent().Set(mail));
        }

        private void OnReportDetails<T>(MailData mailData, T details) where T : class
        {
            // If the event's details type does not match the report's type, the cast gives null
            // and the details are dropped.
            MailReportData<T> report = mailData as MailReportData<T>;
            if (report == null)
                return;
            report.UpdateDetails(details);
            EventsManager.SendEvent(new ReportDetailsUpdatedEvent().Set(report));
        }

        #endregion

        #region Texts and configuration

        public bool HasContentType(BaseMailConfiguration configuration, MailContentType contentType)
        {
            // A null configuration or content list counts as not having the type.
            return configuration != null && configuration.Content != null && configuration.Content.Contains(contentType);
        }

        /// <summary>
        /// The resource list's header is the additional list's text where the configuration has
        /// one, else the plain list's.
        /// </summary>
        public MailContentType GetResourceListContentType(BaseMailConfiguration configuration)
        {
            return HasContentType(configuration, MailContentType.AdditionalResourceList)
                ? MailContentType.AdditionalResourceList
                : MailContentType.ResourceList;
        }

        public ScoutingModulesConfiguration GetScoutingConfiguration(ReportMail report)
        {
            return Config.GetScoutingConfiguration(report);
        }

        public string GetLocalizedScoutingTargetType(ReportMail report)
        {
            ScoutingModulesConfiguration configuration = Config.GetScoutingConfiguration(report);
            // Empty when there is no scouting configuration or it has no name key.
            return configuration != null && configuration.TargetNameLocId != null ? configuration.TargetNameLocId.Text() : string.Empty;
        }

        public BattleDetailsColorConfig GetColorConfiguration(bool isPlayerActive)
        {
            return Config.GetColorConfiguration(isPlayerActive);
        }

        public LocalizationKey GetLocalizationKey(Com.Elroria.Millennium.Protobuf.Military.ParticipantType participantType)
        {
            // The first configuration for the participant type is used; null when there is none,
            // and ReportsConfig must be set.
            BattleParticipantLocaConfig configuration = Config.ReportsConfig.BattleParticipantLocaConfigurations.Find(temp => temp.ParticipantType == participantType);
            return configuration != null ? configuration.LocId : null;
        }

        public LocalizationKey GetParticipantTypeName(Com.Elroria.Millennium.Protobuf.Military.ParticipantType participantType)
        {
            return GetLocalizationKey(participantType);
        }

        public bool IsHeroSkilVisibleInList(int statId)
        {
            // A stat is hidden only when its id is in the ignore list; null entries are skipped,
            // e.g. a list holding id 12 hides stat 12.
            return Config.IgnoreHeroBoostsWodIds.Find(wodId => wodId != null && wodId.Id == statId) == null;
        }

        public string GetSystemSenderName()
        {
            return Config.SystemSenderName.Text();
        }

        public string GetAllianceNameAndTag(string allianceTag, string name)
        {
            // A null or empty tag returns the name alone, without the configured format.
            return string.IsNullOrEmpty(allianceTag) ? name : Config.GenericAllianceTagAndName.Text(allianceTag, name);
        }

        /// <summary>
        /// The amount of a resource gained or lost: positive with a plus sign for the winning
        /// side, negative for the other.
        /// </summary>
        public static double GetRewardAmount(bool isWinningSide, double value, out string amount)
        {
            double result = isWinningSide ? value : -value;
            // Only results above zero get "+": e.g. value 150 gives +150 for the winner and -150
            // otherwise; 0 gives no prefix, and a negative result has whatever sign
            // ToQuantityString writes.
            amount = (result > 0 ? "+" : string.Empty) + result.ToQuantityString();
            return result;
        }

        public void CopyToBuffer(string text)
        {
            MessageBuffer = text;
            // The buffer is set before the event, so listeners read the new text.
            EventsManager.SendEvent(new MailMessageBufferUpdatedEvent());
        }

        public string GetTextWithFormatting(ReportMail report, MailContentType contentType, LinkifyTextType linkify)
        {
            BaseMailContentConfiguration configuration = Config.Find(report, contentType);
            // A missing configuration gives an empty string.
            if (configuration == null)
                return string.Empty;
            // The selector is called once for each formatting entry, e.g. [Position, Amount] gives
            // the position text as argument 0 and the amount as argument 1.
            return Format(configuration, formatting =>
            {
                switch (formatting)
                {
                    case MailContentFormatting.Position:
                        return PositionText(report.Position, linkify);
                    case MailContentFormatting.Amount:
                        return ((double)report.Amount).ToQuantityString();
                    case MailContentFormatting.OponentAllianceTagAndName:
                        return GetAllianceNameAndTag(report.OpponentAllianceTag, report.OpponentName);
                    case MailContentFormatting.MercenaryBaseLevel:
                    // Both formats read MercBaseLevel.
                    case MailContentFormatting.MiningRigLevel:
                        return report.MercBaseLevel.ToString();
                    case MailContentFormatting.OutcomeStatus:
                        ReportStatusLocaConfig status = Config.ReportsConfig.ReportStatusLocaConfigs.Find(temp => temp.ReportStatus == report.Status);
                        // Without a configured text, the status enum's name is used.
                        return status != null && status.LocId != null ? status.LocId.Text() : report.Status.ToString();
                    default:
                        return string.Empty;
                }
            });
        }

        public string GetTextWithFormatting(MailNoticeData notice, MailContentType contentType)
        {
            BaseMailContentConfiguration configuration = Config.Find(notice, contentType);
            if (configuration == null)
                return string.Empty;
            NoticeMail mail = notice.ShortData;
            return Format(configuration, formatting =>
            {
                switch (formatting)
                {
                    case MailContentFormatting.OldAllianceTagAndName:
                        return GetAllianceNameAndTag(mail.OldAllianceTag, mail.OldAllianceName);
                    case MailContentFormatting.NewAllianceTagAndName:
                        return GetAllianceNameAndTag(mail.NewAllianceTag, mail.NewAllianceName);
                    case MailContentFormatting.IssuerName:
                        return mail.IssuerPlayerName;
                    case MailContentFormatting.TargetName:
                        return mail.TargetPlayerName;
                    case MailContentFormatting.RecruitmentStatus:
                        // Shows the status enum's name, not a localized text.
                        return mail.Status.ToString();
                    default:
                        return string.Empty;
                }
            });
        }

        public string GetTextWithFormatting(MailSystemInboxData systemMail, MailContentType contentType)
        {
            BaseMailContentConfiguration configuration = Config.Find(systemMail, contentType);
            if (configuration == null)
                return string.Empty;
            return Format(configuration, formatting =>
            {
                switch (formatting)
                {
                    case MailContentFormatting.SenderName:
                        return GetSystemSenderName();
                    case MailContentFormatting.CompensationReason:
                        // Shows the reason enum's name.
                        return systemMail.ShortData.Reason.ToString();
                    default:
                        return string.Empty;
                }
            });
        }

        /// <summary>
        /// The configured text with one argument per formatting entry, in their order; a text
        /// without a localization key is used as written.
        /// </summary>
        private static string Format(BaseMailContentConfiguration configuration, System.Func<MailContentFormatting, string> value)
        {
            // A null formatting list means no arguments.
            int count = configuration.Formatting != null ? configuration.Formatting.Count : 0;
            object[] args = new object[count];
            for (int i = 0; i < count; i++)
                args[i] = value(configuration.Formatting[i]);
            // A localization key takes precedence over the plain Text.
            if (configuration.LocId != null)
                return configuration.LocId.Text(args);
            // With no arguments, Text is returned as it is, so braces in it are not parsed; with
            // arguments, string.Format throws FormatException if Text names a placeholder beyond
            // the argument count.
            return count > 0 ? string.Format(configuration.Text ?? string.Empty, args) : configuration.Text ?? string.Empty;
        }

        private string PositionText(WorldMapPosition position, LinkifyTextType linkify)
        {
            // Reports without a position show nothing there.
            if (position == null)
                return string.Empty;
            if (linkify == LinkifyTextType.Enabled)
                return Systems.Get<TextLinkSystem>().CreateTextLink(position, Config.GenericPositionLocKey);
            // The plain text gets region id, x and y in that order.
            return Config.GenericPositionLocKey.Text(position.RegionId, position.TilePosition.X, position.TilePosition.Y);
        }

        #endregion
    }
}
