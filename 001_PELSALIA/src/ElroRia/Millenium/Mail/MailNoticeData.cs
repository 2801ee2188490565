/*
 * Represents a notice mail whose id, timestamp, read flag and saved flag all live on the
 * NoticeMail header itself. Header texts come from MailSystem.GetTextWithFormatting applied to
 * this object. The constructor also records whether the logged-in player issued the notice, was
 * its target, or neither.
 */
using Com.Elroria.Millennium.Protobuf.Mail;

using PELSALIA.Millennium;

using ElroRia.Millenium.Mail.Config;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    public sealed class MailNoticeData : MailData<NoticeMail> {
        /// <summary>
        /// The participant type.
        /// </summary>
        public readonly NoticeParticipantType ParticipantType;

        public MailNoticeData(NoticeMail mailData, Category category) : base(mailData, category) {
            this.MailId = this.ShortData.Id;
            this.ApplyDate(mailData.SecondsSinceReceived);

            // Names are compared exactly with Equals, and the issuer is checked first. So a player
            // who is both issuer and target is marked Issuer. Empty names never match, and with no
            // match the type stays None.
            this.ParticipantType = NoticeParticipantType.None;
            string currentPlayerName = Systems.Get<AccountSystem>().PlayerName;
            if(!string.IsNullOrEmpty(ShortData.IssuerPlayerName) && ShortData.IssuerPlayerName.Equals(currentPlayerName)) {
                this.ParticipantType = NoticeParticipantType.Issuer;
            } else if(!string.IsNullOrEmpty(ShortData.TargetPlayerName) && ShortData.TargetPlayerName.Equals(currentPlayerName)) {
                this.ParticipantType = NoticeParticipantType.Target;
            }
        }

        #region Cache

        private NoticeConfig _config;
        /// <summary>
        /// Looked up through MailSystem's Config.Find and kept once found. A null result is looked
        /// up again on the next read.
        /// </summary>
        public NoticeConfig Configuration { get { return _config ?? (_config = Systems.Get<MailSystem>().Config.Find(this)); } }

        #endregion

        #region Implementation of MailData

        public override string HeaderLine0Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine0); } }
        public override string HeaderLine1Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.BodyText); } }

        public override void Read() { this.ShortData.Read = true; }

        public override bool IsRead { get { return this.ShortData.Read; } }

        public override MailCategoryType ContentCategory { get { return MailCategoryType.NoticeMail; } }

        public override bool HasDetails {
            get {
                return true;
            }
        }

        public override bool IsSaved {
            get {
                return ShortData.Saved;
            }
        }

        public override void Save(bool isSaved) {
            ShortData.Saved = isSaved;
        }

        #endregion
    }
}
