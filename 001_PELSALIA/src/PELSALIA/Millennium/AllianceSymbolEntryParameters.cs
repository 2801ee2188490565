/*
 * Carries the data for one symbol cell: its id, whether clicks select it, a callback that receives
 * the id on selection, and the background colors for normal and selected states.
 */
using System;
using ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceSymbolEntryParameters : WidgetParameters
	{
		public int SymbolId;
		public bool Selectable;
		
		public Action<int> OnSelected;
		
		public ColorReference NormalColor;
		public ColorReference SelectedColor;
	}
}
