namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Event used for cheats to force a building upgrade.
    /// </summary>
    public class BuildingUpgradeCheatEvent : GameEvent
    {
        /// <summary>
        /// Gets the unique Identifier for character's base.
        /// </summary>
        public long BaseId { get; private set; }

        /// <summary>
        /// Gets the unique Identifier for the building WOD.
        /// </summary>
        public int WodId { get; private set; }

        /// <summary>
        /// Sets the specified base and wod identifier.
        /// </summary>
        /// <param name="baseId">The base identifier.</param>
        /// <param name="wodId">The wod identifier.</param>
        /// <returns>This event.</returns>
        public BuildingUpgradeCheatEvent Set(long baseId, int wodId)
        {
            BaseId = baseId;
            WodId = wodId;

            return this;
        }
    }
}
