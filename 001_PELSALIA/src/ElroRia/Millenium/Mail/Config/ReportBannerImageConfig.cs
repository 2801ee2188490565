/*
 * Banner sprite rule for report mails. Reports must list the mail's type, and empty Statuses or
 * ParticipantsType match all. AdditionalParameter at -1 skips the MercBaseLevel comparison.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class ReportBannerImageConfig
    {
        public string Name;
        public List<ReportType> Reports;
        public List<ReportStatus> Statuses;
        public List<ParticipantType> ParticipantsType;
        public string BannerSpriteId;
        public int AdditionalParameter = -1; // default value, if not set
    }
}
