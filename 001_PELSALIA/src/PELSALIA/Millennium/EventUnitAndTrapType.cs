namespace PELSALIA.Millennium
{
    /// <summary>
    /// Representation of the kind of interaction a target could have according to the action over the unit or the trap owner.
    /// </summary>
    public enum EventUnitAndTrapType
    {
        /// <summary>
        /// Action done against a MercenaryBase, RevealedVein, MercenaryBaseVein.
        /// </summary>
        PvE,

        /// <summary>
        /// Action done against a PlayerBase.
        /// </summary>
        PvP
    }
}
