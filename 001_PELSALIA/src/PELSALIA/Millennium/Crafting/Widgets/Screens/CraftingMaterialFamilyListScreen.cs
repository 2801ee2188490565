/*
 * Shows the owned materials of one family at one quality as a selectable grid, with actions that
 * open a manufacture screen or another material list for the chosen material. InitializeData
 * resets the quality to 1, fills the grid parameters and spawns the grid and the empty-state
 * label. Quality changes and inventory updates rebuild the list through RefreshList.
 * ApplyListParameters sets both Model.SelectedItemId and the grid's SelectedIndex, which the
 * selection updates read afterwards, so the list must be rebuilt before them.
 */
#pragma warning disable 0414, 0169, 0109

using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
	public sealed class CraftingMaterialFamilyListScreen : CraftingMaterialListScreen
	{
		[SlotConstrain(typeof(EntryGrid))] [SerializeField] private EntryGridSlotContent ItemsGrid;
		[SlotConstrain(typeof(LabelWidget))] [SerializeField] private LabelSlotContent EmptySelectionText;

		[SerializeField] private AssetReference _craftingManufactureScreen;
		[SerializeField] private AssetReference _craftingMaterialListScreen;

		[SerializeField] private LocalizationKey _craftingBlueprintsAmountLocKey;

		[SerializeField] private LocalizationKey _craftingMaterialSelectionEmptyLocKey;

		protected override IPromise InitializeData()
		{
			// The quality filter goes back to 1 each time the screen initializes, so the first
			// list built shows quality-1 materials.
			_qualitySelected = 1;

			_craftingSystem = Systems.Get<CraftingSystem>();

			// Runs before the promises below are created, so the grid and label are spawned with
			// parameters that are already filled.
			ApplyListParameters();

			_materialsAmountByQuality = _craftingSystem.GetOwnedMaterialsAmountQualityByFamilyId(Model.SelectedFamilyWodId);

			return Promise.All(
				base.InitializeData(),
				 SpawnContentInLayout(ItemsGrid, ItemsGrid.Parameters),
				 SpawnContentInLayout(EmptySelectionText, EmptySelectionText.Parameters)
			);
		}
		protected override void UpdateEmptyListState()
		{
			base.UpdateEmptyListState();

			// When nothing matches, the icon, name and first-action slots are hidden and the
			// empty-selection label is shown in their place.
			_layoutInstance.GetSlot(SelectedMaterialIcon.SlotId).gameObject.SetActive(!IsEmpty);
			_layoutInstance.GetSlot(MaterialName.SlotId).gameObject.SetActive(!IsEmpty);
			_layoutInstance.GetSlot(FirstAction.SlotId).gameObject.SetActive(!IsEmpty);

			var localizationSystem = Systems.Get<LocalizationSystem>();
			// The message is rebuilt on every call from the current quality name and family name,
			// so it follows quality changes.
			EmptySelectionText.As<LabelWidget>().SetText(localizationSystem.Text(_craftingMaterialSelectionEmptyLocKey.Key, localizationSystem.Text(_craftingSystem.GetQualityName(_qualitySelected)), localizationSystem.Text(_craftingSystem.GetMaterialFamilyNameId(Model.SelectedFamilyWodId))));
			_layoutInstance.GetSlot(EmptySelectionText.SlotId).gameObject.SetActive(IsEmpty);
		}

		protected override bool IsEmpty => ItemsGrid.Parameters.EntriesParameters.Count == 0;

		protected override string TitleBarText => _craftingSystem.GetMaterialFamilyNameId(Model.SelectedFamilyWodId);

		protected override bool IsFusionMode => false;

        private	void ApplyListParameters()
		{
			ItemsGrid.Parameters.EntriesParameters.Clear();
			ItemsGrid.Parameters.EntriesIds.Clear();

			var materialsIds = _craftingSystem.GetOwnedMaterialsByFamilyId(Model.SelectedFamilyWodId, null);
			if (materialsIds.Count > 0)
			{
				var validItems = new List<TempMaterialNameId>();
				var deprecatedItems= new List<TempMaterialNameId>();

				for (var i = 0; i < materialsIds.Count; i++)
				{
					var materialData = _craftingSystem.GetMaterialById(materialsIds[i]);
					// Only materials whose quality equals _qualitySelected enter either list.
					if (materialData.Quality == _qualitySelected)
					{
						var isMaterialDeprecated = _craftingSystem.IsMaterialDeprecated(materialData.Id);
						var tempMaterialNameId = new TempMaterialNameId
						{
							Id = materialData.Id,
							Name = _craftingSystem.GetMaterialName(materialData.Id)
						};

						if (isMaterialDeprecated)
						{
							deprecatedItems.Add(tempMaterialNameId);
						}
						else
						{
							validItems.Add(tempMaterialNameId);
						}
					}
				}
				
				// Each group is sorted by name on its own, and valid entries are added before
				// deprecated ones. For example, valid "B" and deprecated "A" appear in the grid as
				// B then A.
				validItems.Sort(CompareMaterialsByName);
				deprecatedItems.Sort(CompareMaterialsByName);
				
				if (validItems.Count > 0 || deprecatedItems.Count > 0)
				{
					for (var i = 0; i < validItems.Count; i++)
					{
						var amount = _craftingSystem.GetOwnedMaterialAmountById(validItems[i].Id);
						ItemsGrid.Parameters.EntriesParameters.Add(GetMaterialParams<CraftingItemEntryParameters>(validItems[i].Id, OnMaterialSelected, amount));
						// EntriesIds stays parallel to EntriesParameters, so index i in one list
						// matches index i in the other.
						ItemsGrid.Parameters.EntriesIds.Add(validItems[i].Id);
					}
					
					for (var i = 0; i < deprecatedItems.Count; i++)
					{
						var amount = _craftingSystem.GetOwnedMaterialAmountById(deprecatedItems[i].Id);
						ItemsGrid.Parameters.EntriesParameters.Add(GetMaterialParams<CraftingItemEntryParameters>(deprecatedItems[i].Id, OnMaterialSelected, amount));
						ItemsGrid.Parameters.EntriesIds.Add(deprecatedItems[i].Id);
					}
				}
			}

			// The first entry is selected by default. With no entries, -1 marks "no selection" in
			// both the model and the grid.
			if (ItemsGrid.Parameters.EntriesIds.Count > 0)
			{
				Model.SelectedItemId = ItemsGrid.Parameters.EntriesIds[0];
				ItemsGrid.Parameters.SelectedIndex = 0;
			}
			else
			{
				Model.SelectedItemId = -1;
				ItemsGrid.Parameters.SelectedIndex = -1;
			}
		}

		protected override void OnFirstAction()
		{
			var screenParameters = new  CraftingEquipmentListScreenParameters
			{
				ShowByMaterial = true,
				SelectedMaterialWodId = Model.SelectedItemId
			};

			EventsManager.SendEvent(new OpenScreen().Set(_craftingManufactureScreen.AssetName, screenParameters, -1));
		}
		protected override void OnSecondAction()
		{
			// The family id is looked up from the selected material rather than taken from
			// Model.SelectedFamilyWodId.
			var materialFamilyId = _craftingSystem.GetMaterialFamilyIdByMaterial(Model.SelectedItemId);
			var screenParameters = new  CraftingMaterialListScreenParameters
			{
				SelectedItemId = Model.SelectedItemId,
				SelectedFamilyWodId = materialFamilyId
			};

			EventsManager.SendEvent(new OpenScreen().Set(_craftingMaterialListScreen.AssetName,  screenParameters, -1));
		}

		private void OnMaterialSelected(int materialId)
		{
			UpdateSelectedMaterial(materialId);
		}
		protected override void UpdateSelectedMaterial(int newMaterialId)
		{
			base.UpdateSelectedMaterial(newMaterialId);

			// Enabled only when a material is selected and its quality is below 6. For example,
			// quality 5 enables the button and quality 6 disables it.
			SecondAction.As<DefaultButtonWidget>().Interactable = SelectedMaterial != null && SelectedMaterial.Quality < 6;

			var blueprintsAmount = _craftingSystem.GetBlueprintsAmountByMaterialId(Model.SelectedItemId);
			// Enabled only when the material has at least one blueprint, and the label shows that
			// count.
			FirstAction.As<DefaultButtonWidget>().Interactable = blueprintsAmount > 0;
			FirstAction.As<DefaultButtonWidget>().SetText(Systems.Get<LocalizationSystem>().Text(_craftingBlueprintsAmountLocKey.Key, blueprintsAmount));
		}
		protected override void OnCraftingInventoryChanged(CraftingInventoryUpdatedEvent eventData)
		{
			// The list is rebuilt and the per-quality amounts are fetched again before the base
			// handler runs.
			RefreshList();
			_materialsAmountByQuality = _craftingSystem.GetOwnedMaterialsAmountQualityByFamilyId(Model.SelectedFamilyWodId);
			base.OnCraftingInventoryChanged(eventData);
		}

		protected override void OnQualitySelected(int newQuality)
		{
			base.OnQualitySelected(newQuality);
			RefreshList();
		}

		/// <summary>
		/// Pushes the new parameters to the grid, then refreshes the buttons for the new selection,
		/// highlights that index in the grid and toggles the empty state. The order matters because
		/// each step reads the model written by ApplyListParameters.
		/// </summary>
		private void RefreshList()
		{
			ApplyListParameters();
			ItemsGrid.As<EntryGrid>().UpdateData(ItemsGrid.Parameters);

			UpdateSelectedMaterial(Model.SelectedItemId);

			ItemsGrid.As<EntryGrid>().Select(ItemsGrid.Parameters.SelectedIndex);
			UpdateEmptyListState();
		}
	}
}
