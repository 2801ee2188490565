/*
 * Notice configuration matched on NoticeType by MailConfiguration; StringEnumConverter writes the
 * type to JSON by name.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class NoticeConfig : BaseMailConfiguration
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public NoticeType NoticeType;
    }
}
