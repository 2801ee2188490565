using Com.Elroria.Millennium.Protobuf.Mail;

namespace ElroRia.Millenium.Mail {

    /// <summary>
    /// Details are a plain string and are treated as always present, so the mail opens from its
    /// header alone.
    /// </summary>
    public sealed class MailDefaultReportData : MailReportData<string> {
        public MailDefaultReportData(ReportMail mailData, Category category) : base(mailData, category) {
        }

        /// <summary>
        /// Gets a value indicating whether this instance has details.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has details; otherwise, <c>false</c>.
        /// </value>
        public override bool HasDetails { get { return true; } }
    }
}
