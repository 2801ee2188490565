/*
 * Data for one alliance symbol entry: which symbol it shows, whether it can be clicked, its
 * callback and its two background colors.
 */
using System;
using ElroRia.Moonshots.Shared;

public class AllianceSymbolEntryParameters : WidgetParameters {
		public int SymbolId;
		public bool Selectable;
		public Action<int> OnSelected;
		public ColorReference NormalColor;
		public ColorReference SelectedColor;
}
