namespace PELSALIA.Millennium
{
    /// <summary>
    /// Reflects an object that has a wod id and can return it.
    /// </summary>
    public interface IHasWodId
    {
        /// <summary>
        /// Returns the wod id of the object.
        /// </summary>
        /// <returns>the wod id of the object.</returns>
        int GetWodId();
    }
}
