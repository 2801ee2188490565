/*
 * Serializable dictionaries keyed by event type. One maps each type to a single widget; the other
 * maps each type to a list of widgets, which ScheduledEventScreen uses to choose its tabs. Each
 * dictionary takes its concrete key-value pair type as its first type argument.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    [System.Serializable]
    public class ScheduledEventTypeEntryKeyValuePair : SerializedKeyValuePair<EventCharacteristicsType, Widget>
    {
    }

    [System.Serializable]
    public class ScheduledEventTypeEntryDictionary : SerializedDictionary<ScheduledEventTypeEntryKeyValuePair,
        EventCharacteristicsType, Widget>
    {
    }

    [System.Serializable]
    public class ScheduledEventTypeWidgetsKeyValuePair : SerializedKeyValuePair<EventCharacteristicsType, List<Widget>>
    {
    }

    [System.Serializable]
    public class ScheduledEventTypeWidgetsDictionary : SerializedDictionary<ScheduledEventTypeWidgetsKeyValuePair,
        EventCharacteristicsType, List<Widget>>
    {
    }
}
