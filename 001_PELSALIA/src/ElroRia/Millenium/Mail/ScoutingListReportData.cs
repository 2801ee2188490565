using System.Collections.Generic;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// Scouting list report data
    /// </summary>
    public class ScoutingListReportData
    {
        /// <summary>
        /// Starts empty so the header text is never null.
        /// </summary>
        public string HeaderRightText = string.Empty;
        public List<object> ListParameters;
    }
}
