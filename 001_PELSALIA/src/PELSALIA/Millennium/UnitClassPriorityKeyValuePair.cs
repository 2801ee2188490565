/*
 * Serializable pair and dictionary types that map one integer key to one integer value.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public class UnitClassPriorityKeyValuePair : SerializedKeyValuePair<int, int>
    {
    }

    [Serializable]
    public class UnitClassPriorityDictionary : SerializedDictionary<UnitClassPriorityKeyValuePair, int, int>
    {
    }
}
