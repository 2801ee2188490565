namespace PELSALIA.Millennium
{
    /// <summary>
    /// represents a task that grants xp.
    /// </summary>
    public interface IHeroXpGrantedTask
    {
        /// <summary>
        /// how much xp will be granted uppon the finish of completion of this task.
        /// </summary>
        double XpGranted { get; }
    }
}
