/*
 * Builds a grid with one entry per id from AllianceSystem.GetAllianceDurableIds, each carrying the
 * normal and selected colors. Entries become selectable, and forward clicks to Model.OnSelected,
 * only when that callback is set. The position of the id equal to PreselectedSymbolId becomes the
 * grid's selected index. The title and grid spawn in sequence, and afterward the whole widget and
 * its title are hidden when there are no ids.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class AllianceSymbolCategoryList : Widget<AllianceSymbolCategoryListParameters>
	{
		#region Serialized Fields

		[SerializeField] [SlotConstrain(typeof(SectionTitle))]
		protected SlotContent CategoryTitle;

		[SerializeField] [SlotConstrain(typeof(EntryGrid))]
		protected EntryGridSlotContent CategoryEntryList;

		public ColorReference NormalColor;
		public ColorReference SelectedColor;

		#endregion

		#region Private Fields

		private int _selectedIndex = 0;
		#endregion

		protected override IPromise InitializeData()
		{
			// The entries must be built before SelectedIndex is read, since building them updates
			// _selectedIndex. Example: ids [4, 9, 17] with preselected 9 give index 1. With the
			// default -1 nothing matches, so the field keeps its earlier value, 0 on first build.
			CategoryEntryList.Parameters.EntriesParameters = GetAllienceSymbolsEntriesParameters();
			CategoryEntryList.Parameters.SelectedIndex = _selectedIndex;
			return Promise.Sequence(
				() => SpawnContentInLayout( CategoryTitle, new SectionTitleParameters(Model.CategoryTitle.Text(),String.Empty))
				,() => SpawnContentInLayout(CategoryEntryList, CategoryEntryList.Parameters));
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// With zero entries, both the list and its title are hidden.
			Visible = CategoryEntryList.Parameters.EntriesParameters.Count > 0;
			CategoryTitle.As<SectionTitle>().Visible = CategoryEntryList.Parameters.EntriesParameters.Count > 0;
		}

		#region Private Methods

		private List<object> GetAllienceSymbolsEntriesParameters()
		{
			List<object> result = new List<object>();

			List<int> allianceThemeIds = Systems.Get<AllianceSystem>().GetAllianceDurableIds();
			// index advances in step with i, so it always equals the entry's position in result.
			int index = 0;
			
			for (int i = 0; i < allianceThemeIds.Count; i++)
			{
				var allianceSymbolId = allianceThemeIds[i];
				
				AllianceSymbolEntryParameters  param = new AllianceSymbolEntryParameters
				{
					SymbolId = allianceSymbolId,
					NormalColor = NormalColor,
					SelectedColor = SelectedColor
				};
				
				if (Model.OnSelected != null)
				{
					param.Selectable = true;
					param.OnSelected = OnSelected;
				}
				result.Add(param);
				
				if (Model.PreselectedSymbolId == allianceSymbolId)
				{
					_selectedIndex = index;
				}
				
				index++;				
			}

			return result;
		}

		/// <summary>
		/// Checks Model.OnSelected before invoking it, because the entry may call back at any time.
		/// </summary>
		private void OnSelected(int id)
		{
			if (Model.OnSelected != null)
			{
				Model.OnSelected.Invoke(id);
			}
		}
		#endregion
	}
}
