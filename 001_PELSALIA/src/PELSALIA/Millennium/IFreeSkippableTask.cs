namespace PELSALIA.Millennium
{
    /// <summary>
    /// Reflects a task that can be skipped for free.
    /// </summary>
    public interface IFreeSkippableTask
    {
        /// <summary>
        /// What is the remaining time in the task to become free.
        /// </summary>
        int FreeSkipAtSecondsLeft { get; }

        /// <summary>
        /// Does task reflect a free skip.
        /// </summary>
        bool IsFreeToSkip { get; }
    }
}
