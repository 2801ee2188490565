/*
 * Sets up one symbol category. PreselectedSymbolId defaults to -1, and leaving OnSelected null
 * makes the list's entries non-selectable.
 */
using System;
using ElroRia.Moonshots.Shared;


namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol
{
	public class AllianceSymbolCategoryListParameters: WidgetParameters
	{
		
		public LocalizationKey CategoryTitle;
		public Action<int> OnSelected;
		public int PreselectedSymbolId = -1;
	}
}
