namespace PELSALIA.Millennium
{
    /// <summary>
    /// The type of the setup being created 
    /// </summary>
    public enum MarchSetupType
    {
        /// <summary>
        /// Represents a att/deff order submition
        /// </summary>
        Military,

        /// <summary>
        /// Represents a mining order submition
        /// </summary>
        Mining,

        /// <summary>
        /// Representes a delivery order submition
        /// </summary>
        Delivery
    }
}
