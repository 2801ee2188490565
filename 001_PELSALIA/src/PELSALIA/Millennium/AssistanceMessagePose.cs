namespace PELSALIA.Millennium
{
    /// <summary>
    /// Pose for assistance message.
    /// </summary>
    public enum AssistanceMessagePose
    {
        /// <summary>
        /// Greeting assistance message.
        /// Used for the first message in evas assistance.
        /// </summary>
        Greeting
    }
}
