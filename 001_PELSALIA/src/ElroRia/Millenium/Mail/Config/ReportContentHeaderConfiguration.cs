/*
 * Report content entry chosen after ContentType matches. Each empty list among Reports,
 * ReportStatus, Scenarios and Participants matches any value, and all four are left out of JSON.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class ReportContentHeaderConfiguration : BaseMailContentConfiguration
    {
        [JsonIgnore]
        public List<ReportType> Reports;

        [JsonIgnore]
        public List<ReportStatus> ReportStatus;

        [JsonIgnore]
        public List<ScenarioType> Scenarios;

        [JsonIgnore]
        public List<ParticipantType> Participants;
    }
}
