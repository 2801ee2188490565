namespace PELSALIA.Millennium
{
    /// <summary>
    /// The state the Investment is in
    /// </summary>
    public enum InvestmentState
    {
        /// <summary>
        /// The level is still incomplete
        /// </summary>
        Ongoing,

        /// <summary>
        /// The current level has been claimed and will not always be recognized immediately
        /// </summary>
        Completed,

        /// <summary>
        /// The level is blocked by another quest or investment
        /// </summary>
        Blocked,

        /// <summary>
        /// The level is ready to claim
        /// </summary>
        Ready
    }
}
