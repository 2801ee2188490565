namespace ElroRia.Millennium.Stats
{
    /// <summary>
    /// A stat's display format: the base format, its per-section exceptions and the direction in
    /// which a change counts as better.
    /// </summary>
    public interface IStatFormat : IHasFormat, IHasFormatExceptions, IHasValueDirection
    {
    }
}
