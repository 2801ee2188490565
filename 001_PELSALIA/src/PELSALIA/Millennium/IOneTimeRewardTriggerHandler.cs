using ElroRia.Millenium.Network.Events;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for a Trigger Handler used by <see cref="OneTimeRewardTriggerHandlerHolder"/>
    /// </summary>
    public interface IOneTimeRewardTriggerHandler
    {
        /// <summary>
        /// Benefit String from server OneTimeReward to handle when a response is sent
        /// </summary>
        string Trigger { get; }

        /// <summary>
        /// What happens when the affirmataive button is clicked.
        /// </summary>
        /// <param name="parameters">Parameter class with information to be displayed through <see cref="OneTimeRewardDialogWidget"/></param>
        void OnAffirmativePressed(OneTimeRewardDialogParameters parameters);

        /// <summary>
        /// What happens when the negative button is clicked.
        /// </summary>
        /// <param name="model">Parameter class with information to be displayed through <see cref="OneTimeRewardDialogWidget"/></param>
        void OnNegativePressed(OneTimeRewardDialogParameters model);

        /// <summary>
        /// Used to update the data that will be shown on <see cref="OneTimeRewardDialogWidget"/>
        /// </summary>
        /// <param name="parameters">Parameter class with information to be displayed through <see cref="OneTimeRewardDialogWidget"/></param>
        /// <param name="eventData">Details regarding a One time Reward that was notified by Server</param>
        void UpdateCustomEntries(ref OneTimeRewardDialogParameters parameters, ServerOneTimeRewardGrantedEvent eventData);
    }
}
