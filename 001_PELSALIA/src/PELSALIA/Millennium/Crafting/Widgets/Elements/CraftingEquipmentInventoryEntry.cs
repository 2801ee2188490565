/*
 * Shows one inventory slot in one of three states: owned equipment, an empty slot, or an offer to
 * unlock more slots. InitializeData fetches the crafting and localization services and then
 * applies the Model. ApplyParameters switches the content groups and fills the texts. It also
 * hands the equipment's item id, quality and war-forged flag to the nested equipment image. A
 * click forwards Model.Equipment to the ItemClicked callback.
 */
using UnityEngine.UI;
using ElroRia.Moonshots.Millenium.Inventory;
using UnityEngine;
using Newtonsoft.Json;
using TMPro;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Millenium.Consumables;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
	public class CraftingEquipmentInventoryEntry : ListEntry<CraftingEquipmentEntryParameters>
	{
		[SerializeField] StyledTextMeshProUgui _name;
		[SerializeField] StyledTextMeshProUgui _valueLevel;
		[SerializeField] StyledTextMeshProUgui _level;
		[SerializeField] CraftingEquipmentImage _icon;
		[SerializeField] GameObject _equipedBackground;
		[SerializeField] GameObject _equipedMark;
		[SerializeField] GameObject _actualContent;
		[SerializeField] GameObject _emptyContent;
		[SerializeField] GameObject _moreSlotsContent;
		[SerializeField] TextMeshProUGUI _moreSlotsText;
		[SerializeField] Button _activeButton;
		[SerializeField] LocalizationKey _craftingEquipmentEntryLevelLocKey;
		[SerializeField] LocalizationKey _craftingEquipmentEntryValueLocKey;
		[SerializeField] LocalizationKey _craftingButtonUnlockMoreSlotsLocKey;

		/// <summary>
		/// Both are set only in InitializeData, so ApplyParameters and the text properties need it
		/// to have run first.
		/// </summary>
		CraftingSystem        _craftingSystem;
		ILocalizationSystem   _localizationSystem;

		protected override IPromise InitializeData()
		{
			_craftingSystem     = Systems.Get<CraftingSystem>();
			_localizationSystem = Systems.Get<ILocalizationSystem>();
			ApplyParameters(Model);
			return Promise.Resolved();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			_activeButton.onClick.AddListener(OnItemClicked);
		}

		/// <summary>
		/// The button is also enabled for a more-slots entry, which has no equipment, so the
		/// callback can receive null.
		/// </summary>
		void OnItemClicked()
		{
			if(Model.ItemClicked != null)
				Model.ItemClicked(Model.Equipment);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			// RemoveAllListeners clears every onClick listener on this button, not just
			// OnItemClicked.
			_activeButton.onClick.RemoveAllListeners();
		}

		public override void ApplyParameters(CraftingEquipmentEntryParameters parameters)
		{
			base.ApplyParameters(parameters);
			Model   = parameters;

			// Equipment decides first. With equipment, only the actual content shows. Without it,
			// IsMoreSlots picks the more-slots view (true) or the empty view (false).
			var actualContent = Model.Equipment != null;
			_actualContent.SetActive(actualContent);

			var moreSlots = Model.IsMoreSlots;
			_emptyContent.SetActive(!actualContent && !moreSlots);

			// The more-slots content shows only when there is no equipment and a more-slots offer.
			_moreSlotsContent.SetActive(!actualContent && moreSlots);
			if (!actualContent && moreSlots)
			{
				_moreSlotsText.text = _localizationSystem.Text(_craftingButtonUnlockMoreSlotsLocKey);
			}

			if (actualContent)
			{
				_name.Text = _craftingSystem.GetEquipmentNameByLevel(Model.Equipment.EquipmentSpec.LevelWodId);
				_valueLevel.Text = ValueText;
				_level.Text = LevelText;

				var craftingItemAndQualityParameters = new CraftingItemAndQualityParameters
				{
					ItemId = Model.Equipment.EquipmentSpec.LevelWodId,
					Quality = Model.Equipment.EquipmentSpec.Quality, 
					IsMasterCraft = Model.Equipment.IsWarForged
				};
				_icon.ApplyParameters(craftingItemAndQualityParameters);
			}

			// An empty slot gets a disabled button, so it cannot be clicked.
			_activeButton.enabled = actualContent || moreSlots;
			// The && stops IsEquipmentEquipped from being reached when Equipment is null.
			var isEquipped = actualContent && _craftingSystem.IsEquipmentEquipped(Model.Equipment.Id);
			_equipedBackground.SetActive(isEquipped);
			_equipedMark.SetActive(isEquipped);
		}

		/// <summary>
		/// Looks up the equipment definition by LevelWodId and puts its Level into the localized
		/// level text. It is read only when equipment is present.
		/// </summary>
		string LevelText
		{
			get
			{
				var defById = _craftingSystem.GetEquipmentById(Model.Equipment.EquipmentSpec.LevelWodId);
				return _localizationSystem.Text(_craftingEquipmentEntryLevelLocKey, defById.Level);
			}
		}

		/// <summary>
		/// MightValue is turned into a quantity string before it goes into the localized value
		/// text.
		/// </summary>
		string ValueText => _localizationSystem.Text(_craftingEquipmentEntryValueLocKey, Model.Equipment.MightValue.ToQuantityString());
	}
}
