namespace PELSALIA.Millennium
{
    /// <summary>
    /// Representation of the meaning of the eventPoints.
    /// </summary>
    public enum EventCharacteristicsType
    {
        /// <summary>
        /// Solo world event, the points are granted to the player.
        /// </summary>
        Solo,

        /// <summary>
        /// Alliance world event, the points are granted to the player's alliance.
        /// </summary>
        Alliance,

        /// <summary>
        /// Personal world event, the points are granted between personal objectives.
        /// </summary>
        Personal
    }
}
