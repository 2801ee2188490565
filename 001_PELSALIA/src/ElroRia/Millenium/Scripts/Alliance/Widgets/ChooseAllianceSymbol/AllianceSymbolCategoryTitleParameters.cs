/*
 * Holds a category heading string. The parameterless constructor sets it to the placeholder
 * "Title", so Title is not left null when the object is built that way.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol
{
	public class AllianceSymbolCategoryTitleParameters : WidgetParameters
	{
		public string Title;

		public AllianceSymbolCategoryTitleParameters(string title)
		{
			Title = title;
		}

		public AllianceSymbolCategoryTitleParameters()
		{
			Title = "Title";
		}
		
	}
}
