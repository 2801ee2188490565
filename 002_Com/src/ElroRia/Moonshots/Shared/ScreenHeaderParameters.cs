namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Item parameters keyed by a building slot id.
    /// </summary>
    public class ScreenHeaderParameters : ItemParameters
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ScreenHeaderParameters" /> class.
        /// </summary>
        public ScreenHeaderParameters() { }

        /// <summary>
        /// Hides the base Set so the call returns this concrete type.
        /// </summary>
        public new ScreenHeaderParameters Set(int buildingSlotId)
        {
            base.Set(buildingSlotId);
            return this;
        }
    }
}
