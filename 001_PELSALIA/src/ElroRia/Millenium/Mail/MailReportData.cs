using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail
{
    public class MailReportData : MailData<ReportMail>
    {
        private ReportConfig _config;

        /// <summary>
        /// Header texts are formatted once here; they will not follow later changes to the data.
        /// </summary>
        public MailReportData(ReportMail mailData) : base(mailData, Category.Report)
        {
            MailId = ShortData.Id;
            // Reports are dated by seconds since the event rather than since delivery.
            ApplyDate(ShortData.SecondsSinceEvent);

            HeaderLine0Text = Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine0);
            HeaderLine1Text = Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine1);
            HeaderLine2Text = Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine2);
        }

        /// <summary>
        /// Configuration is looked up on first access and cached for the life of this object.
        /// </summary>
        public ReportConfig Configuration =>
            _config ?? (_config = Systems.Get<MailSystem>().GetConfiguration(this));

        public virtual ScenarioType ScenarioType => ShortData.ScenarioType;

        public ReportType ReportType => ShortData.Type;

        public ReportStatus ReportStatus => ShortData.Status;

        public ParticipantType ParticipantType => ShortData.ParticipantType;

        public override void Read()
        {
            ShortData.Read = true;
        }

        /// <summary>
        /// Get the read status of this item
        /// </summary>
        public override bool IsRead => ShortData.Read;

        public override bool HasDetails => true;

        /// <summary>
        /// List of resource entries of this report; null unless a derived report provides them.
        /// </summary>
        public virtual List<object> ResourceList => null;

        /// <summary>
        /// List of item entries of this report; null unless a derived report provides them,
        /// as <see cref="MaiVeinLootReportData"/> does.
        /// </summary>
        public virtual List<object> ItemsList => null;
    }
}
