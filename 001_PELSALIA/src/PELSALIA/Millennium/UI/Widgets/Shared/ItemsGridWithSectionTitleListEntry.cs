/*
 * A list entry that shows an optional section title, a grid of items and a label used when the
 * list is empty. InitializeData spawns the children from the model, and ApplyParameters later
 * pushes a new model into those children without spawning again. UpdateEmptyState shows or hides
 * the empty label and background together. Selecting a grid item selects the entry, and
 * deselecting the entry clears the grid selection.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace PELSALIA.Millennium.UI.Widgets.Shared
{
	using ElroRia.Moonshots.Shared;

	public class ItemsGridWithSectionTitleListEntry : ListEntry<ItemsWithSectionTitleListEntryParameters>
	{
		[SerializeField, SlotConstrain(typeof(SectionTitleWithRightText))]
		protected SlotContent SectionTitle;

		[SerializeField, SlotConstrain(typeof(EntryGrid))]
		protected EntryGridSlotContent ItemsGrid;

		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent EmptySlot;
		
		protected override IPromise InitializeData()
		{
			var sectionParams = new SectionTitleWithRightTextParameters(Model.SectionTitleId, Model.SectionRightText, String.Empty);
			ItemsGrid.Parameters.EntryPrefab = Model.EntryPrefab;
			ItemsGrid.Parameters.EntriesParameters = Model.ItemsList;
			EmptySlot.Parameters.Text = Model.EmptySlotLabel;
			ItemsGrid.Parameters.SelectedIndex = Model.SelectIndex;
			// A SelectIndex of -1 means no grid item is chosen, so the entry starts unselected;
			// any other index, such as 0, starts it selected.
			_isSelected = Model.SelectIndex != -1;
			ItemsGrid.Parameters.OnItemSelected = OnItemSelected;
			
			// The title spawns only when SectionTitleId is non-empty; a resolved promise takes its
			// place so Promise.All still gets three items.
			return Promise.All(
				String.IsNullOrEmpty(Model.SectionTitleId) ?
					Promise.Resolved() : SpawnContentInLayout(SectionTitle, sectionParams),
				SpawnContentInLayout(ItemsGrid, ItemsGrid.Parameters),
				SpawnContentInLayout(EmptySlot, EmptySlot.Parameters));
		}

		/// <summary>
		/// Shown and hidden together with EmptySlot by UpdateEmptyState.
		/// </summary>
		[SerializeField] protected ImageMoonshots EmptyBackground;

		private void OnItemSelected()
		{
			RaiseSelected();
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			UpdateEmptyState();
		}


		private void UpdateEmptyState()
		{
			// Counts as empty only with a non-empty label and zero items; a list with no items but
			// an empty label shows neither element.
			bool empty = !string.IsNullOrEmpty(Model.EmptySlotLabel) && Model.ItemsList.Count == 0;
			EmptySlot.As<Widget>().Visible = empty;
			EmptyBackground.Visible = empty;
		}

		/// <summary>
		/// The title is only updated if it was spawned; unlike InitializeData, this also passes
		/// ItemsListIds to the grid.
		/// </summary>
		public override void ApplyParameters(ItemsWithSectionTitleListEntryParameters parameters)
		{
			base.ApplyParameters(parameters);
			Model = parameters;
			
			if (SectionTitle.As<Widget>() != null)
			{
				SectionTitle.As<SectionTitleWithRightText>().Text = Model.SectionTitleId;
				SectionTitle.As<SectionTitleWithRightText>().TextRight = Model.SectionRightText;
			}
			
			ItemsGrid.Parameters.EntriesParameters = Model.ItemsList;
			ItemsGrid.Parameters.EntriesIds = Model.ItemsListIds;
			ItemsGrid.As<EntryGrid>().UpdateData(ItemsGrid.Parameters);
			
			EmptySlot.Parameters.Text = Model.EmptySlotLabel;
			EmptySlot.As<LabelWidget>().SetText(EmptySlot.Parameters.Text);

			UpdateEmptyState();
		}

		/// <summary>
		/// When the entry loses selection, Select(-1) clears the highlighted grid item as well.
		/// </summary>
		protected override void UpdateState()
		{
			base.UpdateState();
			
			if (!IsSelected)
			{
				ItemsGrid.As<EntryGrid>().Select(-1);
			}
		}

		/// <summary>
		/// Drops the grid's prefab reference and always reports true.
		/// </summary>
		public bool OnPrepareAsset()
		{
			ItemsGrid.Parameters.EntryPrefab = null;
			return true;
		}
	}

	[Serializable]
	public class ItemsWithSectionTitleListEntryParameters : WidgetParameters
	{
		public string SectionTitleId;
		public string EmptySlotLabel;
		/// <summary>
		/// Starts as an empty list so the Count check in UpdateEmptyState has a list to read.
		/// </summary>
		public List<object> ItemsList = new List<object>();
		public Widget EntryPrefab;
		public int SelectIndex = -1;
		public List<int> ItemsListIds = new List<int>();
		public string SectionRightText = string.Empty;
	}

	[Serializable]
	public class ItemsWithSectionTitleListEntrySlotContent : SlotContent
	{
		public ItemsWithSectionTitleListEntryParameters Parameters;
	}
}
