/*
 * Serializable pair and dictionary types that map each MarchStatus value to a LocalizationKey, so
 * status text keys are set in serialized data.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public class MarchStatusLocalizationKeyValuePair : SerializedKeyValuePair<MarchStatus, LocalizationKey>
    {
    }

    [Serializable]
    public class MarchStatusLocalizationKeys : SerializedDictionary<MarchStatusLocalizationKeyValuePair, MarchStatus, LocalizationKey>
    {
    }
}
