/*
 * Collects timing entries in a shared static list. ProfileStopWatch reads a stopwatch's elapsed
 * milliseconds, stops it and appends an entry tagged with a context and the real time since
 * startup. DebugDataHolder wraps an array of entries for serialization.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public static class DebugDataEntryUtils
    {
        public static readonly List<DebugDataEntry> DebugData = new List<DebugDataEntry>();

        public static Stopwatch StartStopWatch ()
        {
            return null;
        }

        /// <summary>
        /// Calls to this method, including evaluation of their arguments, are compiled in only when
        /// at least one of these symbols is defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        [Conditional("DEVELOPMENT_BUILD")]
        [Conditional("FORCE_DEBUG_DATA")]

        public static void ProfileStopWatch (Stopwatch watch, string context)
        {
            var elapsed = watch.ElapsedMilliseconds;
            watch.Stop();
            // The timestamp truncates seconds to whole milliseconds, e.g. 12.3456 s becomes 12345.
            DebugData.Add(new DebugDataEntry {ElapsedMilliseconds = elapsed, Context = context, TimeStampMilliseconds = (long)(Time.realtimeSinceStartup * 1000)});
        }
    }

    [System.Serializable]
    public class DebugDataHolder
    {
        public DebugDataEntry[] DebugData;
    }
}
