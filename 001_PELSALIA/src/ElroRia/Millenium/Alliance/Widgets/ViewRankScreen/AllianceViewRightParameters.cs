/*
 * Pairs a right id with a rank id for one row of a rank's rights list. The parameterless
 * constructor sets only RightId to 0, and Set overwrites both values and returns the same instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class AllianceViewRightParameters : WidgetParameters
    {

        public int RightId;
        public int RankId;

        public AllianceViewRightParameters(int rightId, int rankId)
        {
            RightId = rightId;
            RankId = rankId;
        }

        public AllianceViewRightParameters()
        {
            RightId = 0;
        }

        public AllianceViewRightParameters Set(int rightId, int rankId)
        {
            RightId = rightId;
            RankId = rankId;
            return this;
        }
    }
}
