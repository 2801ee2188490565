/*
 * Carries the id of the alliance an alliance stats screen should show; the parameterless
 * constructor sets it to 0.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceStatsScreenParameters : ScreenParameters
    {
        public AllianceStatsScreenParameters(long allianceId)
        {
            AllianceId = allianceId;
        }

        public AllianceStatsScreenParameters()
        {
            AllianceId = 0;
        }

        public long AllianceId { get; set; }
    }
}
