/*
 * Screen parameters for picking alliance members from mail: Set stores the alliance id and a
 * callback taking a long, and returns the same instance so calls can be chained.
 */
using System;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;

namespace ElroRia.Millenium.Mail.Parameters
{
    [Serializable]
    public class MailAllianceMembersScreenParameters : AllianceMembersScreenParameters
    {
        public MailAllianceMembersScreenParameters Set(long allianceId, Action<long> onPickMembers)
        {
            this.AllianceId = allianceId;
            this.OnPickAllianceMembers = onPickMembers;
            return this;
        }
        
        public Action<long> OnPickAllianceMembers { get; private set; }
    }
}
