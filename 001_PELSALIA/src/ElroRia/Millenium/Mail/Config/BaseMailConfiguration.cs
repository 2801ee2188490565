/*
 * Shared base for mail configurations: a name plus the content section types.
 */
using System.Collections.Generic;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public abstract class BaseMailConfiguration
    {
        public string Name;
        public List<MailContentType> Content;
    }
}
