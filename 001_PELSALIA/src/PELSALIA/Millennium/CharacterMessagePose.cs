namespace PELSALIA.Millennium
{
    /// <summary>
    /// Pose for evas message.
    /// </summary>
    public enum CharacterMessagePose
    {
        /// <summary>
        /// Accomplishment posing eva message with one lightsaber (similar to the T pose).
        /// </summary>
        ACCOMPLISHMENT,

        /// <summary>
        /// Accomplishment posing eva message with two lightsabers (similar to the Y pose).
        /// </summary>
        ACCOMPLISHMENT_TWO,

        /// <summary>
        /// Greeting eva message.
        /// </summary>
        GREETING,

        /// <summary>
        /// Pointing with one lightsaber eva message.
        /// </summary>
        POINTING,

        /// <summary>
        /// A skeptic look eva message while crossing arms.
        /// </summary>
        SKEPTICAL
    }
}
