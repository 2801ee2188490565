/*
 * Pairs a report status with display text and a localization key; the status is written to JSON by
 * its name.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public sealed class ReportStatusLocaConfig
    {
        public string Name;

        [JsonConverter(typeof(StringEnumConverter))]
        public ReportStatus ReportStatus;
        
        public string Text;

        public LocalizationKey LocId;
    }
}
