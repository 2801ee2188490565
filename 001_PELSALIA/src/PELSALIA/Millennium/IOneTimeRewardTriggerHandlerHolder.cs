namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface to handle <see cref="IOneTimeRewardTriggerHandler"/> related actions
    /// </summary>
    public interface IOneTimeRewardTriggerHandlerHolder
    {
        /// <summary>
        /// Used to get a trigger handler instance based on a string.
        /// </summary>
        /// <param name="trigger">Benefit String from server OneTimeReward</param>
        /// <returns>An instance of <see cref="IOneTimeRewardTriggerHandler"/> that matches the Interface Name of the string provided.</returns>
        IOneTimeRewardTriggerHandler GetTriggerHandler(string trigger);
    }
}
