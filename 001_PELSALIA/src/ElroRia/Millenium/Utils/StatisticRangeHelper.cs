/*
 * Tracks the largest value passed to Compare; after Compare(200), GetRelativePercentage(50)
 * returns 0.25.
 */
namespace ElroRia.Millenium.Utils
{

    public class StatisticRangeHelper
    {
        public float MaxValue { get; private set; }

        public StatisticRangeHelper()
        {
            // int.MinValue lets any first compared value become the maximum.
            MaxValue = int.MinValue;
        }

        public void Compare(float value)
        {
            if(value > MaxValue)
            {
                MaxValue = value;
            }
        }

        public float GetRelativePercentage(float value)
        {
            return value / MaxValue;
        }
    }
}
