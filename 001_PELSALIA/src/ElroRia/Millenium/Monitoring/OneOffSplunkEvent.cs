/*
 * Splunk event base that is sent at most once per installation save, keyed by the concrete class
 * name.
 */
using System;
using ElroRia.Millenium.Monitoring;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Monitoring
{
    public class OneOffSplunkEvent : BaseSplunkEvent
    {
        protected OneOffSplunkEvent(int eventId) : base(eventId)
        {
        }

        public override bool CheckTrackingCondition()
        {
            var save = Systems.Get<ISave>();
            string eventName = GetType().Name;
            // Each subclass gets its own key, built from its type name.
            var key = string.Format("splunkTrack_{0}", eventName);

            var readValue = String.Empty;
            save.Load(key, ref readValue);

            // Any non-empty stored value means the event has already been sent.
            if (!String.IsNullOrEmpty(readValue))
            {
                return false;
            }

            // Marks the event as sent as soon as the check passes.
            Systems.Get<ISave>().Save(key, 1);

            return true;
        }
    }
}
