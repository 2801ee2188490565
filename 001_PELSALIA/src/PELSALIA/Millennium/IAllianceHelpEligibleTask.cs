namespace PELSALIA.Millennium
{
	/// <summary>
    /// reflects a task that implements help request functionality
    /// </summary>
    public interface IAllianceHelpEligibleTask
    {
        /// <summary>
        /// Can the task be helped
        /// </summary>
        bool CanRequestHelp { get; }

        /// <summary>
        /// Has the user requested the help for this task
        /// </summary>
        bool HasRequestedHelp { get; set; }

        /// <summary>
        /// Checks where its possible to request help for this task
        /// </summary>
        bool IsRequestHelpAllowed { get; }

        /// <summary>
        /// Handle what will happen when the reqest help takes place in the tasks context
        /// </summary>
        void DoTaskHelpAction();
    }
}
