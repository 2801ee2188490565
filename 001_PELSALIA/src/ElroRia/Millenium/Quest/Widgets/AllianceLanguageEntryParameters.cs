/*
 * Carries the data for one language entry: its id, its display text, and a callback that receives
 * the id on selection. The parameterless constructor allows object-initializer construction.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
	public class AllianceLanguageEntryParameters: WidgetParameters
	{
		public AllianceLanguageEntryParameters(int entryId, string text, Action<int> onEntrySelected)
		{
			EntryId = entryId;
			Text = text;
			OnEntrySelected = onEntrySelected;
		}

		public AllianceLanguageEntryParameters()
		{
            
		}
		public int EntryId;
		public string Text;
		public Action<int> OnEntrySelected;
	}
}
