/*
 * Any type that can return itself as a formatted string.
 */
namespace ElroRia.Millennium.Stats
{
    public interface IHasFormat
    {
        string Format();
    }
}
