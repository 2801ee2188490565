namespace PELSALIA.Millennium
{
    /// <summary>
    /// Reflects a task that can be skipped using hard currency.
    /// </summary>
    public interface IHardCurrencySkippableTask
    {
        /// <summary>
        /// Invoked when an action to skip the task using hard currency is requested.
        /// </summary>
        void HardCurrencySkip();
    }
}
