namespace PELSALIA.Millennium
{
    /// <summary>
    /// Straight path from source to target over a time span.
    /// </summary>
    public interface IMarchPath
    {
        UnityEngine.Vector3 Source { get; set; }

        UnityEngine.Vector3 Target { get; set; }

        /// <summary>
        /// Start and end times are in the same units as the time passed to GetDisplayAt.
        /// </summary>
        double StartTime { get; set; }

        double EndTime { get; set; }

        /// <summary>
        /// State last set on the path; GetDisplayAt reports the state for a given time.
        /// </summary>
        MarchPathVehicleState State { get; set; }

        /// <summary>
        /// Gets the display location and angle to show with respect to path.
        /// </summary>
        /// <param name="time">The time to get display information for.</param>
        /// <param name="position">The location to display the march.</param>
        /// <param name="angle">The angle to display the march at.</param>
        /// <param name="state">The state of the march.</param>
        void GetDisplayAt(double time, out UnityEngine.Vector3 position, out float angle, out MarchPathVehicleState state);
    }
}
