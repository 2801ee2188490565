/*
 * Report configuration chosen by MailConfiguration when ReportType equals the mail's type. Each
 * empty list among ParticipantsType, Statuses and Scenarios then matches any value.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class ReportConfig : BaseMailConfiguration
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ReportType ReportType;
        public List<ParticipantType> ParticipantsType;
        public List<ReportStatus> Statuses;
        public List<ScenarioType> Scenarios;
    }
}
