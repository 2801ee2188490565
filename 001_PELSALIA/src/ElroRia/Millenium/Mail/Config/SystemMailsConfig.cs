/*
 * ScriptableObject holding system mail configurations and content entries. MailConfiguration scans
 * both in list order and returns the first match.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public sealed class SystemMailsConfig : ScriptableObject
    {
        [SerializeField]
        [ContextMenuItem("Refresh", "Refresh")]
        [ContextMenuItem("Sort", "Sort")]
        public List<SystemMailConfig> SystemMailConfigurations;

        public List<SystemMailContentConfig> SystemMailContentConfigurations;
    }
}
