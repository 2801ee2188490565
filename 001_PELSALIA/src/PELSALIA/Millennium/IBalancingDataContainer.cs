namespace PELSALIA.Millennium
{
    /// <summary>
    /// Marks an asset whose data is read from the balancing masterfile JSON.
    /// </summary>
    public interface IBalancingDataContainer
    {
    }
}
