using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol
{
	/// <summary>
	/// Inputs for the symbol screen and its header.
	/// </summary>
	public class ChooseAllianceSymbolScreenParameters : ScreenParameters
	{
		#region Public Fields

		/// <summary>
		/// Name of the Alliance which Symbol should be changed
		/// </summary>
		public string AllianceName;
		
		/// <summary>
		/// Used SymbolId. Should be 0 at the default case
		/// </summary>
		public int SelectedSymbolId;

		/// <summary>
		/// Called with the new id only when it differs from the current one. May be null.
		/// </summary>
		public Action<int> OnSymbolChanged;

		#endregion
	}
}
