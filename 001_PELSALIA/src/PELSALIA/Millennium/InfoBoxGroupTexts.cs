/*
 * Concrete, non-generic subclasses close the serialized pair and dictionary types over
 * InfoBoxGroup keys and LocalizationKey values. InfoBoxPrefabs.Titles uses this mapping.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;

    [Serializable]
    public class InfoBoxGroupTextKeyValuePair : SerializedKeyValuePair<InfoBoxGroup, LocalizationKey>
    {
    }

    [Serializable]
    public class InfoBoxGroupTexts : SerializedDictionary<InfoBoxGroupTextKeyValuePair, InfoBoxGroup, LocalizationKey>
    {
    }
}
