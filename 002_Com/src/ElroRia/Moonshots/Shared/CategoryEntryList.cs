/*
 * Entry list specialised only by its CategoryEntryListParameters model.
 */
namespace ElroRia.Moonshots.Shared
{
    public sealed class CategoryEntryList : EntryListBase<CategoryEntryListParameters>{}
}
