/*
 * Reports how long the complete startup sequence took, as a one-off monitoring event.
 */
namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Log event for complete startup sequence
    /// </summary>
    public class StartupLoadingSplunkEvent : OneOffSplunkEvent
    {
        public StartupLoadingSplunkEvent(double deltaTime)
            : base((int)SplunkEventEnum.StartupLoadingEvent)
        {
            DeltaTime = deltaTime;
        }

        /// <summary>
        /// The loading time.
        /// </summary>
        public double DeltaTime { get; set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();

            // The cast to int truncates rather than rounds, so a DeltaTime of 12.9 serializes as
            // "12".
            serializedData["deltaTime"] = ((int)this.DeltaTime).ToString();

            return serializedData;
        }
    }
}
