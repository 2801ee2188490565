using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
	/// <summary>
	/// Fusion screen of the selected material: lists the family's owned materials of the selected
	/// quality as fuel, each with a slider of how many to spend, and fuses the selected material
	/// into its next quality once the fuel's fusion value reaches the cost. One unit of the
	/// selected material is its base and is not offered as fuel.
	/// </summary>
	public sealed class CraftingMaterialFusionListScreen : CraftingMaterialListScreen
	{
		[SlotConstrain(typeof(EntryList))] [SerializeField] private EntryListSlotContent ItemsList;
		[SlotConstrain(typeof(LabelWidget))] [SerializeField] private LabelSlotContent FusionProgress;

		[SerializeField] private AssetReference _craftingManufactureScreen;

		[SerializeField] private LocalizationKey _craftingFusionTitleLocKey;

		[SerializeField] private LocalizationKey _craftingFusionProgressLocKey;

		private CraftingMaterialQualityWod _materialToUpgrade;
		/// <summary>
		/// Fuel material id to the amount the player set on its slider, kept across quality tabs.
		/// </summary>
		private readonly Dictionary<int, long> _usedAmounts = new Dictionary<int, long>();

		protected override IPromise InitializeData()
		{
			_craftingSystem = Systems.Get<CraftingSystem>();
			_materialToUpgrade = _craftingSystem.GetMaterialById(Model.SelectedItemId);
			// The screen opens at the selected material's own quality.
			_qualitySelected = _materialToUpgrade.Quality;
			_usedAmounts.Clear();

			ApplyListParameters();
			_materialsAmountByQuality = _craftingSystem.GetOwnedMaterialsAmountQualityByFamilyIdForFusion(Model.SelectedFamilyWodId, _materialToUpgrade);

			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(ItemsList, ItemsList.Parameters),
				SpawnContentInLayout(FusionProgress, FusionProgress.Parameters)
			);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			UpdateFusionProgress();
		}

		protected override bool IsEmpty => ItemsList.Parameters.EntriesParameters.Count == 0;

		protected override string TitleBarText => _craftingFusionTitleLocKey.Key;

		protected override bool IsFusionMode => true;

		private void ApplyListParameters()
		{
			ItemsList.Parameters.EntriesParameters.Clear();
			ItemsList.Parameters.EntriesIds.Clear();

			var fuel = new List<TempMaterialNameId>();
			var materialsIds = _craftingSystem.GetOwnedMaterialsByFamilyId(Model.SelectedFamilyWodId, null);
			for (var i = 0; i < materialsIds.Count; i++)
			{
				var material = _craftingSystem.GetMaterialById(materialsIds[i]);
				// The material's own higher qualities are no fuel for it.
				if (material.Quality != _qualitySelected || material.CharacteristicWodId == _materialToUpgrade.CharacteristicWodId && material.Quality > _materialToUpgrade.Quality)
				{
					continue;
				}
				fuel.Add(new TempMaterialNameId { Id = material.Id, Name = _craftingSystem.GetMaterialName(material.Id) });
			}
			fuel.Sort(CompareMaterialsByName);

			for (var i = 0; i < fuel.Count; i++)
			{
				var material = _craftingSystem.GetMaterialById(fuel[i].Id);
				var amount = _craftingSystem.GetOwnedMaterialAmountById(material.Id) - (material.Id == _materialToUpgrade.Id ? 1 : 0);
				if (amount <= 0)
				{
					continue;
				}
				var parameters = GetMaterialParams<CraftingFusionItemEntryParameters>(material.Id, null, amount);
				parameters.FusionValue = _craftingSystem.GetMaterialFusionValueForMaterial(_materialToUpgrade, material);
				_usedAmounts.TryGetValue(material.Id, out parameters.UsedAmount);
				parameters.IsUsed = parameters.UsedAmount > 0;
				parameters.OnItemUseChanged = OnItemUseChanged;
				ItemsList.Parameters.EntriesParameters.Add(parameters);
				ItemsList.Parameters.EntriesIds.Add(material.Id);
			}
		}

		private void OnItemUseChanged(int materialId, long usedAmount)
		{
			_usedAmounts[materialId] = usedAmount;
			UpdateFusionProgress();
		}

		/// <summary>
		/// Sums the fuel's fusion value, tells the entries (so their sliders stop at the cost) and
		/// allows the fuse action only once the cost is reached.
		/// </summary>
		private void UpdateFusionProgress()
		{
			var usedItems = new Dictionary<CraftingMaterialQualityWod, long>();
			double progress = 0;
			foreach (var used in _usedAmounts)
			{
				if (used.Value <= 0)
				{
					continue;
				}
				var material = _craftingSystem.GetMaterialById(used.Key);
				usedItems.Add(material, used.Value);
				progress += used.Value * _craftingSystem.GetMaterialFusionValueForMaterial(_materialToUpgrade, material);
			}
			double cost = _craftingSystem.GetFusionCostForNextQuality(_materialToUpgrade);

			EventsManager.SendEvent(new CraftingFusionListUpdatedEvent { UsedItems = usedItems, CurrentProgressValue = progress, FusionCost = cost });
			FusionProgress.As<LabelWidget>().SetText(Systems.Get<LocalizationSystem>().Text(_craftingFusionProgressLocKey.Key, progress, cost));
			SecondAction.As<DefaultButtonWidget>().Interactable = usedItems.Count > 0 && progress >= cost;
		}

		/// <summary>
		/// As on the family screen: the blueprints that take the selected material.
		/// </summary>
		protected override void OnFirstAction()
		{
			var screenParameters = new CraftingEquipmentListScreenParameters
			{
				ShowByMaterial = true,
				SelectedMaterialWodId = Model.SelectedItemId
			};

			EventsManager.SendEvent(new OpenScreen().Set(_craftingManufactureScreen.AssetName, screenParameters, -1));
		}

		protected override void OnSecondAction()
		{
			var materialsToUse = new List<Quantity>();
			foreach (var used in _usedAmounts)
			{
				if (used.Value > 0)
				{
					materialsToUse.Add(new Quantity { WodId = used.Key, Amount = used.Value });
				}
			}

			EventsManager.SendEvent(new CraftingFuseMaterialRequestEvent().Set(Model.SelectedItemId, materialsToUse));
		}

		/// <summary>
		/// After a fusion the fuel is spent: the sliders start again from the new inventory.
		/// </summary>
		protected override void OnCraftingInventoryChanged(CraftingInventoryUpdatedEvent eventData)
		{
			_usedAmounts.Clear();
			RefreshList();
			_materialsAmountByQuality = _craftingSystem.GetOwnedMaterialsAmountQualityByFamilyIdForFusion(Model.SelectedFamilyWodId, _materialToUpgrade);
			base.OnCraftingInventoryChanged(eventData);
		}

		protected override void OnQualitySelected(int newQuality)
		{
			base.OnQualitySelected(newQuality);
			RefreshList();
		}

		private void RefreshList()
		{
			ApplyListParameters();
			ItemsList.As<EntryList>().UpdateData(ItemsList.Parameters);
			UpdateEmptyListState();
			UpdateFusionProgress();
		}
	}
}
