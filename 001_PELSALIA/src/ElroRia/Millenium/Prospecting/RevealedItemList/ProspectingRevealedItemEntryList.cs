/*
 * Entry list type for the revealed-items slot; all behaviour is inherited from EntryList.
 */
namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
	public class ProspectingRevealedItemEntryList : Moonshots.Shared.EntryList 
	{
	}
}
