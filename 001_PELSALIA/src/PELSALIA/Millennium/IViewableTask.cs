namespace PELSALIA.Millennium
{
	/// <summary>
    /// reflects a task that implements view functionality
    /// </summary>
    public interface IViewableTask
    {
        /// <summary>
        /// Should the task be viewed
        /// </summary>
        bool ShouldBeViewed { get; }

        /// <summary>
        /// Handle what will happen when the view takes place in the tasks context
        /// </summary>
        void DoTaskViewAction();
    }
}
