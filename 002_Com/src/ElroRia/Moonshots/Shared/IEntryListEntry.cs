/*
 * Entry that returns a Widget as its entry list.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IEntryListEntry
    {
        Widget GetEntryList();
    }
}
