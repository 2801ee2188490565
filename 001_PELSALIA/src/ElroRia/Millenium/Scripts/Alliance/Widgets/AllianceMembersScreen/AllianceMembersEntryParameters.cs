/*
 * Holds the immutable data for one alliance member row. Two constructors cover member lists: one
 * that takes leader eligibility and own-alliance membership, and one that sets neither. RankValue
 * and a click callback are added afterwards through chaining setters that return the same
 * instance.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen
{
    public class AllianceMembersEntryParameters  : WidgetParameters
    {
        /// <summary>
        /// isMemberOfOwnAlliance defaults to true; CompileOtherList passes false for members of
        /// another alliance.
        /// </summary>
        public AllianceMembersEntryParameters(
            string memberName, 
            long memberId, 
            bool eligibleToBeAllianceLeader,
            int might, 
            int visualWodId, 
            bool isMemberOfOwnAlliance = true)
        {
            VisualWodId = visualWodId;
            MemberName = memberName;
            MemberId = memberId;
            EligibleToBeAllianceLeader = eligibleToBeAllianceLeader;
            IsMemberOfOwnAlliance = isMemberOfOwnAlliance;
            Might = might;
        }
        
        /// <summary>
        /// EligibleToBeAllianceLeader is false and IsMemberOfOwnAlliance keeps its default of
        /// false.
        /// </summary>
        public AllianceMembersEntryParameters(
            string memberName, 
            long memberId,
            int might, 
            int visualWodId)
        {
            VisualWodId = visualWodId;
            MemberName = memberName;
            MemberId = memberId;
            EligibleToBeAllianceLeader = false;
            Might = might;
        }
        /// <summary>
        /// The parameterless constructor satisfies the new() constraint on
        /// AllianceMembersEntryBase&lt;T&gt;; might, visual id and flags stay at their defaults.
        /// </summary>
        public AllianceMembersEntryParameters()
        {
            MemberName = "Armstrong";
            MemberId = 0;
        }

        public string MemberName { get; private set; }
        public long MemberId { get; private set; }
        public int VisualWodId { get; private set; }
        public int Might { get; private set; }
        
        /// <summary>
        /// Zero unless SetRankValue is called; CompileOwnList sets it, CompileOtherList does not.
        /// </summary>
        public int RankValue { get; private set; }
        
        public bool IsMemberOfOwnAlliance { get; private set; }
        public bool EligibleToBeAllianceLeader { get; private set; }
        public Action<long> OnMemberClicked { get; private set; }
        /// <summary>
        /// Returns this so it can be chained after the constructor, as in CompileOwnList.
        /// </summary>
        public AllianceMembersEntryParameters Set(Action<long> onMemberClicked)
        {
            OnMemberClicked = onMemberClicked;
            return this;
        }

        public AllianceMembersEntryParameters SetRankValue(int rankValue)
        {
            RankValue = rankValue;
            return this;
        }

        
    }
}
