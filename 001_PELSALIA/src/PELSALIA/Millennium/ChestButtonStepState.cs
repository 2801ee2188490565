namespace PELSALIA.Millennium
{
    /// <summary>
    /// Describes an objectives state for a Quest Step
    /// </summary>
    public enum ChestButtonStepState
    {
        /// <summary>
        /// The objective isn't complete
        /// </summary>
        Incomplete,

        /// <summary>
        /// The objective is complete
        /// </summary>
        Complete,

        /// <summary>
        /// The progress bar displayed is showing the next step
        /// </summary>
        Collected
    }
}
