/*
 * An abstract screen that shows consumable categories as tab buttons, shows the chosen category's
 * consumables in a grid list, and opens a use panel for a clicked consumable. InitializeData
 * builds the tabs, picks the starting category and asks the subclass for the grid entries. It then
 * spawns the title, background, tabs, header-then-grid and use panel together. Picking a category,
 * dragging the list or clicking the background clears the grid selection and hides the panel
 * through SetUseVisibility, which tracks the panel state in _isUseOpen. Subclasses decide which
 * consumables show, their action type and what a click does, while the helpers here build, filter
 * and sort the entry parameters.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing.Metadata;
using PELSALIA.Millennium.UI.Widgets.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;
using Widget = ElroRia.Moonshots.Shared.Widget;

namespace ElroRia.Millenium.Consumables.Widgets
{
	public abstract class ConsumableScreen : ScreenWidget<ConsumablesScreenParamters>
	{
		/// <summary>
		/// Stays -1 until InitializeData takes either the model's category or the first tab's id.
		/// </summary>
		protected int SelectedCategoryId = -1;
		/// <summary>
		/// Stays -1 unless a subclass sets it. It is passed to the category lookup, to every entry
		/// and to the use panel, and it is compared with the alliance catalog id.
		/// </summary>
		protected int CurrentStoreId = -1;

		[SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))]
		private StringSlotContent TitleBar;

		[SerializeField, SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent ConsumablesCategoryList;

		[SerializeField, SlotConstrain(typeof(EntryList))]
		private EntryListWithGridEntrySlotContent ConsumablesBySubcategoryList;

		[SerializeField, SlotConstrain(typeof(ConsumableUseInStoreWidget))]
		private SlotContent UseInStoreWidget;

		[SerializeField, SlotConstrain(typeof(ExpandingButton))]
		private ExpandingButtonSlotContent Background;

		[SerializeField] private LocalizationKey _emptyCategoryLocKey;

		private ScrollRectMoonshots _scrollRect;
		private ConsumablesSystem _consumablesSystem;
		/// <summary>
		/// InitializeData sets this to true so that the SetUseVisibility(false) call in
		/// OnInitialized gets past the equality check and really hides the panel.
		/// </summary>
		protected bool _isUseOpen;
		/// <summary>
		/// One shared object: SHowUseInStoreWidget writes the store and consumable ids into it and
		/// reapplies it to the spawned panel.
		/// </summary>
		protected ConsumableUseInStoreWidgetParameters _useParameters;

		protected abstract void OnConsumableClicked(ConsumableEntry consumableEntry);
		protected abstract bool IsConsumableShowedInCurrentStore(int consumableId, bool checkInventoryAmount);
		protected abstract ConsumableEntry.ActionType GetConsumableActionType(int consumableId);
		protected abstract IPromise<Widget> SpawnHeader();
		protected abstract void GetParameters(out List<object> itemParameters, out List<int> itemIds);

		/// <summary>
		/// Fetched from Systems on first use and cached after that.
		/// </summary>
		protected ConsumablesSystem ConsumableSystem => _consumablesSystem ?? (_consumablesSystem = Systems.Get<ConsumablesSystem>());

		protected void RefreshTitle(LocalizationKey locKey)
		{
			TitleBar.As<ScreenTitleBarBase>().SetTitle(locKey);
		}

		protected override IPromise InitializeData()
		{
			_isUseOpen = true;
			_scrollRect = GetComponentInChildren<ScrollRectMoonshots>();
			if (_scrollRect)
			{
				_scrollRect.OnStartDrag = OnStartDragList;
			}

			_useParameters = new ConsumableUseInStoreWidgetParameters();

			// The tab ids must exist before the next line reads them. With no categories and a
			// model category of -1, EntriesIds[0] throws.
			GetCategoriesParameters(out ConsumablesCategoryList.Parameters.EntriesParameters, out ConsumablesCategoryList.Parameters.EntriesIds);
			// Example: with model category -1 and tabs [4, 7], category 4 is selected. With model
			// category 7, SelectedIndex becomes 1. A model category that isn't among the tabs
			// gives an index of -1.
			SelectedCategoryId = Model.ConsumableCategoryId == -1 ? ConsumablesCategoryList.Parameters.EntriesIds[0] : Model.ConsumableCategoryId;
			ConsumablesCategoryList.Parameters.SelectedIndex = ConsumablesCategoryList.Parameters.EntriesIds.IndexOf(SelectedCategoryId);

			// SelectedCategoryId is already set at this point, so the subclass can build the grid
			// for the chosen category.
			GetParameters(out ConsumablesBySubcategoryList.Parameters.EntriesParameters, out ConsumablesBySubcategoryList.Parameters.EntriesIds);

			Background.Parameters.Action = OnBackgroundClicked;

			// All spawns run under one Promise.All. Only the header and the grid are sequenced, so
			// the header is spawned before the grid.
			return Promise.All(base.InitializeData(),
				SpawnContentInLayout(TitleBar, TitleBar.Parameters),
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(ConsumablesCategoryList, ConsumablesCategoryList.Parameters),
				Promise.Sequence(() => SpawnHeader(),
					() => SpawnContentInLayout(ConsumablesBySubcategoryList, ConsumablesBySubcategoryList.Parameters)),
				SpawnContentInLayout(UseInStoreWidget, _useParameters)
			);
		}

		protected void OnBackgroundClicked()
		{
			// Selecting index -1 clears the grid selection.
			ConsumablesBySubcategoryList.As<EntryList>().Select(-1);
			SetUseVisibility(false);
		}

		protected void SHowUseInStoreWidget(int consumableId)
		{
			// The ids must be written before RefreshUseInStoreWidget applies the parameters, or
			// the panel would show the previous consumable.
			_useParameters.ConsumableStoreId = CurrentStoreId;
			_useParameters.ConsumableId = consumableId;
			RefreshUseInStoreWidget();
			SetUseVisibility(true);
		}

		protected void RefreshUseInStoreWidget()
		{
			UseInStoreWidget.As<ConsumableUseInStoreWidget>().ApplyParameters(_useParameters);
		}

		protected virtual void SetUseVisibility(bool isVisible)
		{
			// Repeated calls with the same state return here, so Show and Hide each run only on a
			// real change.
			if (_isUseOpen == isVisible)
			{
				return;
			}

			_isUseOpen = isVisible;
			var p = UseInStoreWidget.As<ConsumableUseInStoreWidget>();

			if (_isUseOpen)
			{
				p.Show();
			}
			else
			{
				p.Hide();
			}
		}

		protected virtual void OnStartDragList()
		{
			ConsumablesBySubcategoryList.As<EntryList>().Select(-1);
			SetUseVisibility(false);
		}

		/// <summary>
		/// Builds one tab button per category of the current store. Each button calls
		/// OnCategorySelected with its category id, and its icon comes from the affix icon format
		/// applied to the category name.
		/// </summary>
		protected void GetCategoriesParameters(out List<object> itemParameters, out List<int> itemIds)
		{
			itemParameters = new List<object>();
			itemIds = new List<int>();
			List<ItemWod> cats = ConsumableSystem.GetConsumableItemCategories(CurrentStoreId);
			Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
			for (int i = 0; i < cats.Count; i++)
			{
				itemParameters.Add(new TabBarButtonParameters
				{
					ItemId = cats[i].Id,
					Action = OnCategorySelected,
					IconSprite = affixes.Icon.Format(cats[i].Name),
					TitleText = ConsumableSystem.GetCategoryName(cats[i].Id)
				});
				itemIds.Add(cats[i].Id);
			}
		}

		protected virtual void OnCategorySelected(int newSelectedCategoryId)
		{
			SelectedCategoryId = newSelectedCategoryId;
			ConsumablesBySubcategoryList.As<EntryList>().Select(-1);
			// Rebuilds the grid through GetParameters, which now sees the new SelectedCategoryId.
			RefreshList();
			SetUseVisibility(false);
			var sc = gameObject.GetComponentInChildren<ScrollRectMoonshots>();
			// Resets the scroll to the top when the category changes; unlike InitializeData this
			// does not null-check the scroll rect, which the screen's view holds.
			sc.ForceScrollPosition(1);
		}

		/// <summary>
		/// Replaces the grid's parameter lists and then pushes them into the already spawned list
		/// with UpdateData.
		/// </summary>
		protected void RefreshList()
		{
			GetParameters(out ConsumablesBySubcategoryList.Parameters.EntriesParameters, out ConsumablesBySubcategoryList.Parameters.EntriesIds);
			ConsumablesBySubcategoryList.As<EntryList>().UpdateData(ConsumablesBySubcategoryList.Parameters);
		}

		/// <summary>
		/// Builds one titled section of the grid. SelectIndex -1 starts the section with nothing
		/// selected, and the empty label text is used for a section that ends up with no items.
		/// </summary>
		protected ItemsWithSectionTitleListEntryParameters GetSubcategoryParameters(int subcategory, List<ConsumableWod> consumables, bool checkInventoryAmount)
		{
			var p = new ItemsWithSectionTitleListEntryParameters
			{
				SectionTitleId = ConsumableSystem.GetCategoryName(subcategory),
				EntryPrefab = ConsumablesBySubcategoryList.Parameters.GridEntryPrefab,
				EmptySlotLabel = _emptyCategoryLocKey.Text(),
				ItemsList = new List<object>(),
				ItemsListIds = new List<int>(),
				SelectIndex = -1
			};
			AddConsumableToParameters(consumables, ref p.ItemsListIds, ref p.ItemsList, checkInventoryAmount);
			return p;
		}

		protected void AddConsumableToParameters(List<ConsumableWod> consumables, ref List<int> itemIds, ref List<object> itemList, bool checkInventoryAmount)
		{
			for (int i = 0; i < consumables.Count; i++)
			{
				AddConsumableToParameters(consumables[i], ref itemIds, ref itemList, checkInventoryAmount);
			}
		}

		protected void AddConsumableToParameters(ConsumableWod consumable, ref List<int> itemIds, ref List<object> itemList, bool checkInventoryAmount)
		{
			int id = consumable.Id;
			// An id already in itemIds is skipped, so a consumable appears at most once per list.
			// It must also pass the subclass's store filter.
			if (!itemIds.Contains(id) && IsConsumableShowedInCurrentStore(id, checkInventoryAmount))
			{
				ConsumableEntry.ActionType actionType = GetConsumableActionType(id);
				itemIds.Add(id);
				// True in every store except the alliance catalog, where it depends on the
				// player's rank right to purchase from the catalog.
				bool canBeUsedInAllianceCatalog = CurrentStoreId != ConsumableSystem.AllianceCatalogId || Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanPurchaseFromCatalog();


				// The handler gives the primary effect value for the consumable's target content,
				// plus the compare target id that SortConsumableParameters groups by.
				var h = ConsumableSystem.GetHandler(id);
				int targetContetnId = ConsumableSystem.GetConsumableByWod(id).TargetContentWodId;
				var effectValue = h.GetPrimaryEffectValue(targetContetnId);
				int compareTargetContentId = h.GetCompareTargetContentId(targetContetnId);
				var parameters = new ConsumableEntryParameters().Set(id, actionType, CurrentStoreId, canBeUsedInAllianceCatalog, effectValue, compareTargetContentId);
				itemList.Add(parameters.SetAction(OnConsumableClicked));
			}
		}

		/// <summary>
		/// Groups entries by CompareTargetId and sorts each group by CompareEffectValue, smallest
		/// first. It then writes the groups back in the dictionary's enumeration order and adds
		/// their ids to itemIds. Example: A(target 5, value 20), B(9, 3), C(5, 10) become C, A, B.
		/// </summary>
		protected void SortConsumableParameters(ref List<int> itemIds, ref List<object> itemList)
		{
			Dictionary<int, List<ConsumableEntryParameters>> targetIdsDict = new Dictionary<int, List<ConsumableEntryParameters>>();

			for (int i = 0; i < itemList.Count; i++)
			{
				// Every item must be a ConsumableEntryParameters, or this cast throws.
				ConsumableEntryParameters itemParameter = (ConsumableEntryParameters)itemList[i];
				if (!targetIdsDict.ContainsKey(itemParameter.CompareTargetId))
				{
					targetIdsDict.Add(itemParameter.CompareTargetId, new List<ConsumableEntryParameters>());
				}
				targetIdsDict[itemParameter.CompareTargetId].Add(itemParameter);
			}

			itemList.Clear();
			foreach (var targetConsumables in targetIdsDict.Values)
			{
				targetConsumables.Sort(SortByValue);
				for (int i = 0; i < targetConsumables.Count; i++)
				{
					itemList.Add(targetConsumables[i]);
					itemIds.Add(targetConsumables[i].ConsumableId);
				}
			}

			targetIdsDict.Clear();
		}

		private int SortByValue(ConsumableEntryParameters consumable01, ConsumableEntryParameters consumable02)
		{
			// Ascending order. List.Sort is not stable, so entries with equal values may swap
			// places.
			return consumable01.CompareEffectValue.CompareTo(consumable02.CompareEffectValue);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
			// Detaches the drag callback so the scroll rect no longer calls back into this screen.
			if (_scrollRect != null)
			{
				_scrollRect.OnStartDrag = null;
				_scrollRect = null;
			}
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// Hides the use panel once the screen is ready. This works because InitializeData left
			// _isUseOpen true.
			SetUseVisibility(false);
		}
	}
}
