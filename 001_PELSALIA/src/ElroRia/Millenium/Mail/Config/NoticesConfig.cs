/*
 * ScriptableObject holding notice configurations and content entries. MailConfiguration scans both
 * in list order and takes the first match.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public sealed class NoticesConfig : ScriptableObject
    {
        [ContextMenuItem("Refresh", "Refresh")]
        [ContextMenuItem("Sort", "Sort")]
        public List<NoticeConfig> NoticeConfigurations;

        public List<NoticeContentConfig> NoticeContentConfigurations;
    }
}
