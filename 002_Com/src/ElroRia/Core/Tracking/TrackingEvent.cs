using System.Collections.Generic;
using System.Globalization;

namespace Elroria.Core.Tracking
{
    /// <summary>
    /// One tracking event: its id and its public fields, sent as form fields named like the
    /// fields (plus "eventId").
    /// </summary>
    public abstract class TrackingEvent
    {
        public abstract int EventId { get; }

        public Dictionary<string, string> Serialize()
        {
            var fields = new Dictionary<string, string> { { "eventId", EventId.ToString(CultureInfo.InvariantCulture) } };
            foreach (var field in GetType().GetFields())
            {
                object value = field.GetValue(this);
                fields[field.Name] = value == null ? string.Empty : System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return fields;
        }
    }
}
