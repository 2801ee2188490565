/*
 * Carries a rank id for rank screens. The parameterless constructor sets it to 0, and Set
 * overwrites it and returns the same instance so one object can be reused.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class AllianceViewRankParameters : ScreenParameters
    {
        public int RankId;

        public AllianceViewRankParameters()
        {
            RankId = 0;
        }

        public AllianceViewRankParameters(int rankId)
        {
            RankId = rankId;
        }

        public AllianceViewRankParameters Set(int rankId)
        {
            RankId = rankId;
            return this;
        }
    }
}
