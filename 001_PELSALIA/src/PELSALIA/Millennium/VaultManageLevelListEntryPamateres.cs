using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// One row of a vault level's options: the duration, the maximum investment and the interest,
    /// each already formatted per day.
    /// </summary>
    public class VaultManageLevelListEntryPamateres : WidgetParameters
    {
        public string Duration { get; private set; }
        public string MaxInvestment { get; private set; }
        public string Interest { get; private set; }

        public VaultManageLevelListEntryPamateres Set(string duration, string maxInvestment, string interest)
        {
            Duration = duration;
            MaxInvestment = maxInvestment;
            Interest = interest;
            return this;
        }
    }
}
