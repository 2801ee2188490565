/*
 * Declares a prospecting-specific EntryList subtype that adds no members of its own.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingItemEntryList : EntryList
    {
    }
}
