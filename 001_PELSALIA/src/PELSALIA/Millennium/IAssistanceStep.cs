using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Step for assistance.
    /// </summary>
    public interface IAssistanceStep
    {
        /// <summary>
        /// Message key for localization.
        /// </summary>
        LocalizationKey MessageKey { get; }

        /// <summary>
        /// Eva pose displaying the message.
        /// </summary>
        AssistanceMessagePose Pose { get; }

        /// <summary>
        /// Visual content of eva's talking bubble.
        /// </summary>
        AssetReference VisualContentReference { get; }
    }
}
