/*
 * Pairs a threshold's index, which selects its marker state, with its amount.
 */
namespace PELSALIA.Millennium
{
	public class MilestoneThreshold : IMilestoneThreshold
	{	

		public MilestoneThreshold(int thresholdIndex, long thresholdAmount)
		{
			ThresholdAmount = thresholdAmount;
			ThresholdIndex = thresholdIndex;
		}
		public int ThresholdIndex {get; set;}
		public  long ThresholdAmount { get; set; }
	}
}
