/*
 * Wraps a March with client-side timing: it turns the remaining duration into an absolute end time
 * and sets a timeout 90 seconds later.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MarchModel {
        const double MARCH_SECONDS_TIMEOUT = 90.0;

        public List<MarchSegment> Segments;

        public bool IsPlayerMarch;

        public double EndTimestamp;

        public double TimeoutTimestamp;

        public MarchModel(March march) {
            March = march;
            EndTimestamp = TimestampUtil.CurrentTime;
            if (march.DurationData != null) {
                // For example, a duration of 120 with 30 elapsed gives end = now + 90; with no
                // DurationData, end stays now and the timeout stays 0.
                EndTimestamp += march.DurationData.SecondsDuration - march.DurationData.SecondsSinceStart;
                TimeoutTimestamp = EndTimestamp + MARCH_SECONDS_TIMEOUT;
            }
        }

        public March March { get; private set; }

        public double StartTimestamp { get { return EndTimestamp - (March.DurationData?.SecondsDuration ?? 0); } }
    }
}
