namespace PELSALIA.Millennium
{
    /// <summary>
    /// reflects a task that is limited by a certain speeds.
    /// </summary>
    public interface ISpeedLimitedTask
    {
        /// <summary>
        /// does the task has the max speed whithin the available speeds.
        /// </summary>
        bool IsMaxSpeed { get; }
    }
}
