namespace ElroRia.Moonshots.Millennium.Tracking
{
    /// <summary>
    /// Constants used explicitly for tracking FPS and memory usage data an EventID 131.
    /// </summary>
    public static class FPSAndMemoryUsageConstants
    {
        /// <summary>
        /// Event id 131 for FPS and memory usage tracking.
        /// </summary>
        public const int EVENT_ID = 131;
        /// <summary>
        /// MEMORY_USAGE and FPS both equal 0, so their values alone do not tell them apart.
        /// </summary>
        public const int MEMORY_USAGE = 0;
        public const int FPS = 0;
    }
}
