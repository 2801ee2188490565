using System;

using Com.Elroria.Millennium.Protobuf.Mail;

using PELSALIA.Millennium;

using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millennium.Stats;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    /// <summary>
    /// Base for every mailbox entry. Subclasses supply read, saved and header state from their own
    /// server data; this class only holds identity, category, timestamp and cached systems.
    /// </summary>
    public abstract class MailData {
        /// <summary>
        /// Gets the mail identifier.
        /// </summary>
        /// <value>
        /// The mail identifier.
        /// </value>
        public string MailId { get; protected set; }

        /// <summary>
        /// Gets the message category.
        /// </summary>
        /// <value>
        /// The message category.
        /// </value>
        public readonly Category MailCategory;

        /// <summary>
        /// Gets the favorite mail status.
        /// </summary>
        /// <value>
        /// Whether this mail is marked as Favorite or not.
        /// </value>
        public bool IsFavorite { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MailData"/> is read.
        /// </summary>
        /// <value>
        ///   <c>true</c> if read; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsRead { get; }

        /// <summary>
        /// Gets a value indicating whether this mail is saved.
        /// </summary>
        /// <value>
        ///   <c>true</c> if saved; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsSaved { get; }

        /// <summary>
        /// Gets the content category.
        /// </summary>
        /// <value>
        /// The content category.
        /// </value>
        public abstract MailCategoryType ContentCategory { get; }

        /// <summary>
        /// Local DateTime ticks, not seconds. Subclasses set it from a relative age, so it is only
        /// as accurate as the local clock when the mail was built (a Saved mail takes its mail's).
        /// </summary>
        public long Timestamp { get; internal set; }

        /// <summary>
        /// Determines whether this instance is read.
        /// </summary>
        public abstract void Read();

        /// <summary>
        /// Saves the mail.
        /// </summary>
        /// <param name="isSaved">If set to <c>true</c> is saved.</param>
        public abstract void Save(bool isSaved);

        /// <summary>
        /// Takes DateTime ticks, as stored in Timestamp. The full form always uses the current
        /// language's culture. The short form shows only the time for mail from today, otherwise
        /// day and month.
        /// </summary>
        public static string GetDate(long timestamp, bool fulldate) {
            DateTime date = new DateTime(timestamp);
            if(fulldate) {
                return date.ToString("dd MMMM yyyy HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture(Systems.Get<LocalizationSystem>().CurrentLanguage));
            } else {
                // Compares calendar dates against the local clock, so a mail shown just before
                // midnight switches from "HH:mm" to "dd MMMM" on the next refresh.
                if(DateTime.Now.Date.Equals(date.Date)) {
                    // No culture is passed here, so the time follows the thread's current culture
                    // rather than the selected game language.
                    return date.ToString("HH:mm");
                } else {
                    return date.ToString("dd MMMM", System.Globalization.CultureInfo.CreateSpecificCulture(Systems.Get<LocalizationSystem>().CurrentLanguage));
                }
            }
        }

        #region Cache

        /// <summary>
        /// Resolved lazily on first use and then kept for the lifetime of this mail object.
        /// </summary>
        private MailSystem _mailSystem;
        public MailSystem MailSystem { get { return _mailSystem ?? (_mailSystem = Systems.Get<MailSystem>()); } }

        private MillenniumStatsSystem _statsSystem;
        public MillenniumStatsSystem StatsSystem { get { return _statsSystem ?? (_statsSystem = Systems.Get<MillenniumStatsSystem>()); } }

        #endregion

        #region Optional Content

        /// <summary>
        /// Gets a value indicating whether this instance has details.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has details; otherwise, <c>false</c>.
        /// </value>
        public abstract bool HasDetails { get; }

        /// <summary>
        /// Gets the additional action on Go To button.
        /// </summary>
        /// <value>
        /// The go to event functions.
        /// </value>
        public virtual Action<MailData> GoToEventAction { get; protected set; }

        /// <summary>
        /// Gets the header line 0 text.
        /// </summary>
        /// <value>
        /// The header line 0 text.
        /// </value>
        public abstract string HeaderLine0Text { get; }

        /// <summary>
        /// Gets the header line 1 text.
        /// </summary>
        /// <value>
        /// The header line 1 text.
        /// </value>
        public abstract string HeaderLine1Text { get; }

        /// <summary>
        /// Gets the header line 2 text.
        /// </summary>
        /// <value>
        /// The header line 2 text.
        /// </value>
        public abstract string HeaderLine2Text { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can reply to mail.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can reply to mail; otherwise, <c>false</c>.
        /// </value>
        public virtual bool CanReplyToMail { get { return false; } }
        #endregion

        /// <summary>
        /// Category is fixed at construction; only the id and timestamp are assigned later by
        /// subclasses.
        /// </summary>
        protected MailData(Category category) {
            this.MailCategory = category;
        }
    }

    /// <summary>
    /// Adds the server header object (ShortData). Header lines default to empty, so a subclass only
    /// overrides the lines it shows.
    /// </summary>
    public abstract class MailData<T> : MailData where T : class {
        /// <summary>
        /// Gets the short version of the data.
        /// </summary>
        /// <value>
        /// The short data.
        /// </value>
        public T ShortData { get; protected set; }

        protected MailData(T shortData, Category category) : base(category) {
            this.ShortData = shortData;
        }

        /// <summary>
        /// The server sends an age, not an absolute time. Example: an age of 90 s read at 12:00:00
        /// gives 11:58:30 local time.
        /// </summary>
        protected void ApplyDate(long secondsSinceEvent) {
            Timestamp = DateTime.Now.AddSeconds(-secondsSinceEvent).Ticks;
        }

        /// <summary>
        /// Gets the header line 2 text.
        /// </summary>
        /// <value>
        /// The header line 2 text.
        /// </value>
        public override string HeaderLine2Text { get { return string.Empty; } }
        /// <summary>
        /// Gets the header line 0 text.
        /// </summary>
        /// <value>
        /// The header line 0 text.
        /// </value>
        public override string HeaderLine0Text { get { return string.Empty; } }
        /// <summary>
        /// Gets the header line 1 text.
        /// </summary>
        /// <value>
        /// The header line 1 text.
        /// </value>
        public override string HeaderLine1Text { get { return string.Empty; } }
    }

    /// <summary>
    /// Adds details loaded separately from the header. HasDetails stays false until UpdateDetails
    /// has run.
    /// </summary>
    public abstract class MailDataWithDetails<T, TS> : MailData<T> where T : class where TS : class {
        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <value>
        /// The details.
        /// </value>
        public TS Details { get; protected set; }
        /// <summary>
        /// Local time the details arrived. Message ages inside the details are measured from this
        /// moment, not from the header's timestamp.
        /// </summary>
        protected DateTime ReceivedDetailsTime;

        protected MailDataWithDetails(T shortData, Category category) : base(shortData, category) { }

        /// <summary>
        /// Records the arrival time together with the details, so relative message ages can be
        /// turned into absolute times later.
        /// </summary>
        public virtual void UpdateDetails(TS details) {
            this.Details = details;
            ReceivedDetailsTime = DateTime.Now;
        }

        /// <summary>
        /// A new header discards the details, which then have to be fetched again.
        /// </summary>
        public virtual void UpdateHeader(T receivedHeader) {
            this.ShortData = receivedHeader;
            this.Details = null;
        }

        public override bool HasDetails { get { return this.Details != null; } }
    }
}
