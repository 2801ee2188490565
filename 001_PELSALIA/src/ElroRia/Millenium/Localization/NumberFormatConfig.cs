/*
 * ScriptableObject holding the tables MillenniumLocalizationSystem formats numbers with: magnitude
 * ranges that swap a key, divisors and decimal precisions per key, keys whose numbers are
 * condensed, and pairs of opposite keys. That class scans each table in list order.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Localization
{
    [CreateAssetMenu(menuName = "ScriptableObjects/NumberFormatConfig")]
    public class NumberFormatConfig : ScriptableObject
    {
        [System.Serializable]
        public class OppositeFormatLocalizationKey
        {
            public string FirstLocalizationKey = string.Empty;
            public string SecondLocalizationKey = string.Empty;
        }

        [System.Serializable]
        public class Divider
        {
            /// <summary>
            /// Divides the values whose swapped key equals LocalizationKey.
            /// </summary>
            public double Divisor;
            public string LocalizationKey = string.Empty;
        }

        [System.Serializable]
        public class DecimalPrecision
        {
            public int Precision;
            public string LocalizationKey = string.Empty;
        }

        [System.Serializable]
        public class LocalizationKeyRangeSwap
        {
            /// <summary>
            /// FormerlySerializedAs lets assets saved under the earlier field names still load into
            /// these fields.
            /// </summary>
            [FormerlySerializedAs("TimeOverrides")]
            public List<LocalizationKeyRange> TimeOverrides;

            [FormerlySerializedAs("OriginalTimeLocalizationKey")]
            public string SwapLocalizationKeyFrom = string.Empty;
        }

        [System.Serializable]
        public class LocalizationKeyRange
        {
            /// <summary>
            /// The bounds are tested against the value's magnitude with Between; the defaults give
            /// the range 0 to 1.
            /// </summary>
            public double Start;
            public double End = 1;

            [FormerlySerializedAs("OverrideLocalizationKey")]
            public string SwapLocalizationKeyTo = string.Empty;
        }
        
        [FormerlySerializedAs("TimeRules")]
        public List<LocalizationKeyRangeSwap> LocalizationKeyRangeSwaps;
        public List<Divider> Dividers;
        public List<DecimalPrecision> DecimalPrecisions;
        public List<LocalizationKey> CondensedNumberFormatLocalizationKeys;
        public List<OppositeFormatLocalizationKey> OppositeFormatLocalizationKeys;
    }
}
