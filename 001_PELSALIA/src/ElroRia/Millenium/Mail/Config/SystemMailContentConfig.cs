/*
 * System mail content entry. MailConfiguration matches it when SystemMailTypes and
 * OneTimeRewardSources are each empty or contain the mail's value.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class SystemMailContentConfig : BaseMailContentConfiguration
    {
        [JsonIgnore]
        public List<SystemMailHeader.Type> SystemMailTypes;

        [JsonIgnore]
        public List<SystemMailHeader.OneTimeRewardSource> OneTimeRewardSources;
    }
}
