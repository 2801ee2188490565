// Stand-in for the game's server: the mails a player holds (see World.Mail.cs).
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public readonly List<MailEntry> Mails = new List<MailEntry>();

        public MailEntry FindMail(string id)
        {
            return Mails.Find(entry => entry.Thread.Id == id);
        }
    }
}
