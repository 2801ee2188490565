/*
 * System mail configuration matched on SystemMailHeader.Type by MailConfiguration; the type is
 * written to JSON by name.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class SystemMailConfig : BaseMailConfiguration
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SystemMailHeader.Type SystemMailType;
    }
}
