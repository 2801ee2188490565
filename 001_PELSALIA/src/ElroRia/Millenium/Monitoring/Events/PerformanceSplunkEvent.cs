/*
 * Reports a finished frame-rate measurement as a monitoring event, carrying the measured frames
 * per second and the numeric test type.
 */
namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    using Tests;

    public class PerformanceSplunkEvent : BaseSplunkEvent
    {
        /// <summary>
        /// Both values are copied as ints when the event is built, so resetting or reusing the test
        /// afterwards does not change what this event serializes.
        /// </summary>
        public PerformanceSplunkEvent(AbstractMonitoringTest monitoringTest)
            : base((int)SplunkEventEnum.PerformanceSplunkEvent)
        {
            Fps = monitoringTest.GetFps();
            PerformanceEventType = monitoringTest.GetTestType();
        }

        public int Fps { get; set; }

        public int PerformanceEventType { get; set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();
            serializedData["fps"] = Fps.ToString();
            serializedData["performanceType"] = PerformanceEventType.ToString();

            return serializedData;
        }
    }
}
