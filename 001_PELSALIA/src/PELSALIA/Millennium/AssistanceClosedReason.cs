namespace PELSALIA.Millennium
{
    /// <summary>
    /// Reason that the assistance was closed.
    /// </summary>
    public enum AssistanceClosedReason
    {
        /// <summary>
        /// Assistance was completed.
        /// </summary>
        Completed,

        /// <summary>
        /// Player chose to skip assistance.
        /// </summary>
        Skipped
    }
}
