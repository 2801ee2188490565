/*
 * A tab that lists the consumable categories of one store; clicking a category opens the
 * subcategory tab for that category and store. InitializeData first chooses the store id from the
 * model and the tab type. It then builds the category list and spawns it together with the
 * background and a header. The player store gets an information widget, while any other store gets
 * the alliance header, which Activate refreshes every time the tab is shown.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Millenium.Consumables.Widgets.AllianceConsumables;
  using UnityEngine;
  using PELSALIA.Millennium;

  public class ConsumablesTab : TabWidget<ConsumablesScreenParamters>
	{
		public enum ConsumableTabType
		{
			Inventory,
			Store
		}

		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent CategoryList;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Background;

		[SerializeField]
		[SlotConstrain(typeof(AllianceConsumablesHeader))]
		protected InformationSlotContent Header;

		[SerializeField]
		[SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent Information;

		[SerializeField]
		protected Widget SubCategoriesTab;

		[SerializeField]
		protected ConsumableTabType ConsumablesTabType;

		/// <summary>
		/// SetStoreType overwrites this at the start of InitializeData; the category lookup, the
		/// click handler and the alliance header all read the chosen value.
		/// </summary>
		private int _storeId = 370013;

		protected override IPromise InitializeData()
		{
			SetStoreType();

			var categories = Systems.Get<ConsumablesSystem>().GetConsumableItemCategories(_storeId);
			// Each category becomes an entry that carries its id and the click handler.
			CategoryList.Parameters.EntriesParameters = categories.ConvertAll<object>(categoryWod => new ItemAndActionParameters(categoryWod.Id, OnCategoryEntryClick));

			return Promise.All(
				base.InitializeData(),
                SpawnContentInLayout(CategoryList, CategoryList.Parameters),
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnHeader()
            );
		}

		private IPromise SpawnHeader()
		{
			var consumablesSystem = Systems.Get<ConsumablesSystem>();

			if (Model.ConsumableStoreId == consumablesSystem.PlayerStoreId)
			{
				return SpawnContentInLayout(Information, Information.Parameters);
			}

			return SpawnContentInLayout(Header, GetAllianceConsumablesHeaderParameters());
		}

		private void SetStoreType()
		{
			var consumablesSystem = Systems.Get<ConsumablesSystem>();

			// For example, if the model's store is the player store, the player store id is used
			// whatever the tab type. Otherwise an Inventory tab uses the alliance store and a
			// Store tab uses the alliance catalog.
			_storeId = Model.ConsumableStoreId == consumablesSystem.PlayerStoreId ? consumablesSystem.PlayerStoreId : (ConsumablesTabType == ConsumableTabType.Inventory ? consumablesSystem.AllianceStoreId : consumablesSystem.AllianceCatalogId);
		}

		protected void OnCategoryEntryClick(int categoryId)
		{
			OpenTab(SubCategoriesTab, new ConsumableSubCategoryParameters().Set(categoryId, _storeId));
		}

		public override IPromise Activate()
		{
			var consumablesSystem = Systems.Get<ConsumablesSystem>();

			// The alliance header is spawned only for non-player stores, so only those refresh it.
			if (Model.ConsumableStoreId != consumablesSystem.PlayerStoreId)
			{
				Header.As<AllianceConsumablesHeader>().UpdateData(GetAllianceConsumablesHeaderParameters());
			}

			return base.Activate();
		}

		private AllianceConsumablesHeaderParameters GetAllianceConsumablesHeaderParameters()
		{
			// Starts from a copy of the header slot's parameters and adds the current store id;
			// the cast turns the chained result back into the alliance header parameters type.
			return (AllianceConsumablesHeaderParameters)new AllianceConsumablesHeaderParameters().Set(Header.Parameters).Set(_storeId);
		}
	}
}
