// Stand-in for the game's server: the mails and battle reports a player holds (see World.Mail.cs).
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public readonly List<MailEntry> Mails = new List<MailEntry>();
        public readonly List<BattleReportEntry> Reports = new List<BattleReportEntry>();

        public BattleReportEntry FindReport(string id)
        {
            return Reports.Find(entry => entry.Header.Id == id);
        }

        public MailEntry FindMail(string id)
        {
            return Mails.Find(entry => entry.Thread.Id == id);
        }
    }
}
