/*
 * Game event that carries a completed monitoring test to its listeners.
 */
namespace ElroRia.Millenium.Monitoring.Events
{
    using Moonshots.Shared;

    using Tests;

    public class PerformanceTestResultEvent : GameEvent
    {
        public AbstractMonitoringTest Test { get; set; }

        /// <summary>
        /// Returns the same instance so it can be chained after construction.
        /// </summary>
        public PerformanceTestResultEvent Set(AbstractMonitoringTest monitoringTest)
        {
            Test = monitoringTest;
            return this;
        }
    }
}
