/*
 * Frame-rate test that completes once a fixed number of seconds has been recorded.
 */
namespace ElroRia.Millenium.Monitoring.Tests
{
    public class SceneMonitoringTest : AbstractMonitoringTest
    {
        private int DurationTest;

        public SceneMonitoringTest(int testType, int duration) : base(testType)
        {
            DurationTest = duration;
        }
        
        protected override void TestForComplete()
        {
            // The comparison is strict, so a 60-second test completes on the first frame that
            // pushes the total past 60.
            if (RecordedTime > DurationTest)
            {
                IsTestComplete = true;
            }
        }
    }
}
