/*
 * Item metadata holding a time-skip type as a required JSON string, and exposing it as an enum
 * parsed on first read. The parsed value is cached in a private field. The number zero, Unknown,
 * doubles as the marker for "not parsed yet".
 */
using Newtonsoft.Json;
using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium.Consumables
{
    [Serializable]
    public class TimeSkipTypeWod : ItemWod
    {
        [JsonProperty("TimeSkipType", Required = Required.Always)]
        public string TimeSkipType;

        public enum TimeSkipTypeEnum
        {
            Unknown = 0,
            General = 1,
            Training = 2,
            Construction = 3,
            Research = 4,
            Healing = 5,
            Crafting = 6
        }

        private TimeSkipTypeEnum _timeSkipTypeEnum;

        public TimeSkipTypeEnum TypeOfTimeSkip
        {
            get
            {
                // Since Unknown also means "not parsed yet", a string that maps to no known type
                // is parsed again on every read.
                if (_timeSkipTypeEnum == TimeSkipTypeEnum.Unknown)
                {
                    _timeSkipTypeEnum = ParseTypeOfTimeSkip(TimeSkipType);
                }
                return _timeSkipTypeEnum;
            }
        }
        /// <summary>
        /// Case-insensitive prefix match: "training_x" and "TRAINING" both give Training, while
        /// "xGeneral" gives Unknown. None of the six words is a prefix of another, so the order of
        /// the checks does not change the result.
        /// </summary>
        private static TimeSkipTypeEnum ParseTypeOfTimeSkip(string timeSkipType)
        {
            // Null or empty input gives Unknown, the same result as a string that is not
            // recognized.
            if (string.IsNullOrEmpty(timeSkipType))
            {
                return TimeSkipTypeEnum.Unknown;
            }

            if (timeSkipType.StartsWith("General", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.General;
            }

            if (timeSkipType.StartsWith("Training", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.Training;
            }

            if (timeSkipType.StartsWith("Construction", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.Construction;
            }

            if (timeSkipType.StartsWith("Research", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.Research;
            }

            if (timeSkipType.StartsWith("Healing", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.Healing;
            }

            if (timeSkipType.StartsWith("Crafting", StringComparison.OrdinalIgnoreCase))
            {
                return TimeSkipTypeEnum.Crafting;
            }

            return TimeSkipTypeEnum.Unknown;
        }
    }
}
