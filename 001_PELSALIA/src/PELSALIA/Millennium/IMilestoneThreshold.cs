/*
 * A milestone threshold pairing an int index with a long amount, both settable.
 */
namespace PELSALIA.Millennium
{
    public interface IMilestoneThreshold
    {
        int ThresholdIndex { get; set; }
        long ThresholdAmount { get; set; }
    }
}
