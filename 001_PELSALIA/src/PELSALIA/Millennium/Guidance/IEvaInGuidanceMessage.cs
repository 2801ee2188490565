using ElroRia.Moonshots.Shared;
namespace PELSALIA.Millennium.Guidance
{
    /// <summary>
    /// Holds the information of the Eva dialogue to be displayed as a quest guidance.
    /// </summary>
    public interface IEvaInGuidanceMessage
    {
        /// <summary>
        /// An array of <see cref="LocalizationKey"/> with the messages being sent
        /// </summary>
        LocalizationKey[] LocalizationKeys { get; }

        /// <summary>
        /// An enum for to display one of the EvA poses during the dialogue.
        /// </summary>
        CharacterMessagePose PoseToDisplay { get; }

        /// <summary>
        /// The amount of messages to be sent the first time it is encounted
        /// </summary>
        int MessageCount { get; }

        /// <summary>
        /// Time in seconds to wait to display the first message, considering 0 to be instantly.
        /// </summary>
        float InitialSecondsDelay { get; }
    }
}
