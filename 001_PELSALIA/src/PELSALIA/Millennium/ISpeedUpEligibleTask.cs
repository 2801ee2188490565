namespace PELSALIA.Millennium
{
	/// <summary>
    /// reflects a task that implements speed up functionality
    /// </summary>
    public interface ISpeedUpEligibleTask
    {
        /// <summary>
        /// Handle what will happen when the speedup takes place in the tasks context
        /// </summary>
        void DoTaskSpeedupAction(); 
    }
}
