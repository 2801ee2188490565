/*
 * Base for mail content entries. MailConfiguration's content lookups match on ContentType, and
 * JsonIgnore keeps ContentType and Formatting out of JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public abstract class BaseMailContentConfiguration
    {
        public string Name;

        [JsonIgnore]
        public MailContentType ContentType;

        [JsonIgnore] public List<MailContentFormatting> Formatting;
        [MultilineAttribute]
        public string Text;

        public LocalizationKey LocId;
    }
}
