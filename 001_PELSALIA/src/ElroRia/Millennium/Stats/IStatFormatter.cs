/*
 * A formatter for one stat, identified by an integer ID and a name.
 */
namespace ElroRia.Millennium.Stats
{
    public interface IStatFormatter : IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
    {
        int Id { get; }

        string Name { get; }
    }
}
