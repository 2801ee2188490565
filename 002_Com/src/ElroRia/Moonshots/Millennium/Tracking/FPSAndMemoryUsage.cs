/*
 * A tracking event of frame rate and memory figures, with its id taken from
 * FPSAndMemoryUsageConstants. The averages, extremes and critical-frame ratio of the frame rate
 * are held as strings, while the memory figures are ints.
 */
using Elroria.Core.Tracking;

namespace ElroRia.Moonshots.Millennium.Tracking
{
    public class FPSAndMemoryUsage : TrackingEvent
    {
        public override int EventId => FPSAndMemoryUsageConstants.EVENT_ID;

        public int Timestamp;
        public string Client_trigger_name;
        public int GameId;
        public int InstanceId;
        public int ZoneId;
        public string PlayerId;
        public int NetworkId;
        public int Fps;
        public string Fps_avg;
        public string Fps_max;
        public string Fps_min;
        public int Memory_avg;
        public int Memory_max;
        public int Memory_min;
        public int Memory_usage;
        public string Critical_frame_times_ratio;
    }
}
