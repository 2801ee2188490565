/*
 * Serializable widget parameters that carry a MailData along with subject layout settings: the
 * list of subject content formats, an extended-subject flag and a list height that defaults to -1.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    [Serializable]
    public class MailDataParameters : WidgetParameters
    {
        public List<MailContentType> SubjectContentFormat;
        public Boolean IsSubjectExtended;
        public int DynamicListHeight = -1;
        public MailData MailData { get; set; }
    }
}
