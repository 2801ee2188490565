using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Elements;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
	/// <summary>
	/// Base of the screens that list owned materials one quality at a time: a tab per quality
	/// showing the owned amount, the selected material's icon and name, and two action buttons.
	/// Subclasses fill the list, the per-quality amounts and the actions.
	/// </summary>
	public abstract class CraftingMaterialListScreen : ScreenWidget<CraftingMaterialListScreenParameters>
	{
		/// <summary>
		/// Qualities run from 1 to this one.
		/// </summary>
		protected const int MaxQuality = 6;

		protected class TempMaterialNameId
		{
			public int Id;
			public string Name;
		}

		[SlotConstrain(typeof(ScreenTitleBarBase))] [SerializeField] private StringSlotContent TitleBar;
		[SlotConstrain(typeof(EntryList))] [SerializeField] private EntryListSlotContent QualityTabs;
		[SlotConstrain(typeof(CraftingItemImage))] [SerializeField] protected SlotContent SelectedMaterialIcon;
		[SlotConstrain(typeof(LabelWidget))] [SerializeField] protected LabelSlotContent MaterialName;
		[SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent FirstAction;
		[SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent SecondAction;

		protected CraftingSystem _craftingSystem;
		protected int _qualitySelected = 1;
		/// <summary>
		/// Quality to the amount of the listed materials owned at that quality.
		/// </summary>
		protected Dictionary<int, long> _materialsAmountByQuality = new Dictionary<int, long>();

		/// <summary>
		/// Null while nothing is selected.
		/// </summary>
		protected CraftingMaterialQualityWod SelectedMaterial { get; private set; }

		protected abstract bool IsEmpty { get; }

		protected abstract string TitleBarText { get; }

		/// <summary>
		/// In fusion mode the quality tabs mark the qualities whose materials can be fused into the
		/// next one.
		/// </summary>
		protected abstract bool IsFusionMode { get; }

		protected abstract void OnFirstAction();

		protected abstract void OnSecondAction();

		/// <summary>
		/// Subclasses set the crafting system, the quality and the amounts before calling this.
		/// </summary>
		protected override IPromise InitializeData()
		{
			TitleBar.Parameters.Text = TitleBarText;
			FirstAction.Parameters.Action = OnFirstAction;
			SecondAction.Parameters.Action = OnSecondAction;
			ApplyQualityTabs();

			return Promise.All(
				SpawnContentInLayout(TitleBar, TitleBar.Parameters),
				SpawnContentInLayout(QualityTabs, QualityTabs.Parameters),
				SpawnContentInLayout(SelectedMaterialIcon, new CraftingItemImageParameters()),
				SpawnContentInLayout(MaterialName, MaterialName.Parameters),
				SpawnContentInLayout(FirstAction, FirstAction.Parameters),
				SpawnContentInLayout(SecondAction, SecondAction.Parameters)
			);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			QualityTabs.As<EntryList>().Select(_qualitySelected - 1);
			UpdateSelectedMaterial(Model.SelectedItemId);
			UpdateEmptyListState();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners().Add<CraftingInventoryUpdatedEvent>(OnCraftingInventoryChanged);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// An empty list has nothing to act on, so the second action is hidden with it.
		/// </summary>
		protected virtual void UpdateEmptyListState()
		{
			_layoutInstance.GetSlot(SecondAction.SlotId).gameObject.SetActive(!IsEmpty);
		}

		protected virtual void UpdateSelectedMaterial(int newMaterialId)
		{
			Model.SelectedItemId = newMaterialId;
			SelectedMaterial = newMaterialId == -1 ? null : _craftingSystem.GetMaterialById(newMaterialId);
			if (SelectedMaterial == null)
			{
				return;
			}

			SelectedMaterialIcon.As<CraftingItemImage>().ApplyParameters(new CraftingItemImageParameters
			{
				Icon = _craftingSystem.GetMaterialIconByCharacteristicId(SelectedMaterial.CharacteristicWodId),
				Color = _craftingSystem.GetQualityColorConfig(SelectedMaterial.Quality)
			});
			MaterialName.As<LabelWidget>().SetText(_craftingSystem.GetMaterialName(SelectedMaterial.Id, SelectedMaterial.Quality));
		}

		/// <summary>
		/// Subclasses refresh the per-quality amounts before calling this, so the tabs show them.
		/// </summary>
		protected virtual void OnCraftingInventoryChanged(CraftingInventoryUpdatedEvent eventData)
		{
			ApplyQualityTabs();
			QualityTabs.As<EntryList>().UpdateData(QualityTabs.Parameters);
		}

		protected virtual void OnQualitySelected(int newQuality)
		{
			_qualitySelected = newQuality;
		}

		protected T GetMaterialParams<T>(int materialId, Action<int> action, long ownAmount) where T : CraftingItemEntryParameters, new()
		{
			var material = _craftingSystem.GetMaterialById(materialId);
			return new T
			{
				ItemId = materialId,
				Action = action,
				OwnAmount = ownAmount,
				Name = _craftingSystem.GetMaterialName(materialId, material.Quality),
				Icon = _craftingSystem.GetMaterialIconByCharacteristicId(material.CharacteristicWodId),
				Color = _craftingSystem.GetQualityColorConfig(material.Quality),
				IsDeprecated = _craftingSystem.IsMaterialDeprecated(materialId)
			};
		}

		protected static int CompareMaterialsByName(TempMaterialNameId first, TempMaterialNameId second)
		{
			return string.Compare(first.Name, second.Name, StringComparison.CurrentCulture);
		}

		private void ApplyQualityTabs()
		{
			QualityTabs.Parameters.EntriesParameters.Clear();
			QualityTabs.Parameters.EntriesIds.Clear();
			for (int quality = 1; quality <= MaxQuality; quality++)
			{
				long amount;
				_materialsAmountByQuality.TryGetValue(quality, out amount);
				QualityTabs.Parameters.EntriesParameters.Add(new CraftingQualityTabBarButtonParameters
				{
					ItemId = quality,
					Action = OnQualitySelected,
					Color = _craftingSystem.GetQualityColorConfig(quality),
					AmountToShow = amount,
					IsRecyclingActive = IsFusionMode && amount > 0 && quality < MaxQuality
				});
				QualityTabs.Parameters.EntriesIds.Add(quality);
			}
			QualityTabs.Parameters.SelectedIndex = _qualitySelected - 1;
		}
	}
}
