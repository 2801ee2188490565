/*
 * Notice content entry, used when its NoticeType and content type match and Participants lists the
 * mail's participant type; an empty list matches nothing.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class NoticeContentConfig : BaseMailContentConfiguration
    {
        [JsonIgnore]
        public NoticeType NoticeType;

        [JsonIgnore]
        public List<NoticeParticipantType> Participants;
    }
}
