/*
 * Counts frames and accumulated frame time for one measurement and derives the frame rate from
 * them; subclasses decide when the measurement is complete.
 */
namespace ElroRia.Millenium.Monitoring.Tests
{
    using UnityEngine;

    public abstract class AbstractMonitoringTest
    {
        private int _frames;

        protected float RecordedTime;

        private readonly int _testType;

        protected abstract void TestForComplete();

        protected AbstractMonitoringTest(int testType)
        {
            _testType = testType;
        }

        public bool IsTestComplete { get; protected set; }

        /// <summary>
        /// Every frame adds its time and then asks the subclass whether the test is done.
        /// </summary>
        public void AddFrame(float deltaTime)
        {
            _frames++;
            RecordedTime += deltaTime;
            TestForComplete();
        }

        public void Reset()
        {
            _frames = 0;
            RecordedTime = 0;
            IsTestComplete = false;
        }

        /// <summary>
        /// Averages over the whole measurement: 3650 frames over 60.8 seconds gives 60.03, which
        /// rounds to 60.
        /// </summary>
        public int GetFps()
        {
            return Mathf.RoundToInt(_frames / RecordedTime);
        }

        /// <summary>
        /// Converts the seconds recorded so far to whole milliseconds, for example 60.8 gives
        /// 60800.
        /// </summary>
        public int GetMeasurementDurationInMilliSec()
        {
            return Mathf.RoundToInt(RecordedTime * 1000f);
        }

        public int GetTestType()
        {
            return _testType;
        }
    }
}
