/*
 * Renders one hero equipment slot as a button with an icon, a flavor icon and quality-colored
 * background, border and decoration. ApplyParameters chooses one of three looks, and a click hands
 * the entry's own parameters to its Action. The Interactable property keeps the button state and
 * the decoration's visibility in step.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
	public class HeroEquipmentEntry: Widget<HeroEquipmentEntryParameters>, HasButton
	{
		#region Unity properties
#pragma warning disable 0169, 0649
		[SerializeField]
		protected ImageMoonshots Icon;

		[SerializeField]
		protected ImageMoonshots Background;

		[SerializeField]
		protected ImageMoonshots Border;

		[SerializeField]
		protected ImageMoonshots Decoration;

		[SerializeField]
		protected ImageMoonshots FlavorIcon;

		[SerializeField]
		protected Sprite LockedIcon;

		[SerializeField]
		protected Sprite PlusIcon;

		[SerializeField]
		protected Button Button;
#pragma warning restore 0169, 0649
		#endregion

		private CraftingSystem _craftingSystem;
		protected override void Awake()
		{
			_craftingSystem = Systems.Get<CraftingSystem>();
			Button.onClick.AddListener(OnClick);
			base.Awake();
		}

		#region Widget implementation
		protected override IPromise InitializeData()
		{
			ApplyParameters(Model);

			return Promise.Resolved();
		}

		protected override IPromise OnDataChanged()
		{
			ApplyParameters(Model);
			return base.OnDataChanged();
		}

		public override void Dispose()
		{
			Interactable = true;
			Decoration.gameObject.SetActive(true);
			base.Dispose();
		}

		public override void ApplyParameters(HeroEquipmentEntryParameters parameters)
		{
			Model = parameters;

			// There are three looks. An equipped, unlocked slot shows the equipment icon and
			// flavor icon. An empty, unlocked slot (LevelWodId 0) shows the plus icon, or a
			// slot-specific icon when the slot's item is found. A locked slot shows the lock icon,
			// even if it has a LevelWodId.
			if (Model.LevelWodId > 0 && !Model.Locked)
			{
				AssetProvider.GetSpriteAndSet(_craftingSystem.GetEquipmentIcon(Model.LevelWodId), Icon);
				AssetProvider.GetSpriteAndSet(_craftingSystem.GetEquipmentFlavorIcon(Model.LevelWodId), FlavorIcon);
			}
			else if (!Model.Locked)
			{
				Icon.sprite = PlusIcon;
				ItemWod itemWod = Model.EquipmentSlot != null ? _craftingSystem.GetEquipmentSlotWodById(Model.EquipmentSlot.Id) : null;
				if (itemWod != null)
				{
					// The sprite name is the icon affix formatted with the slot item's name. It
					// replaces the plus icon set just above.
					AssetProvider.GetSpriteAndSet(Systems.Get<IAffixesHolder>().Affixes.Icon.Format(itemWod.Name), Icon);
				}
			}
			else
			{
				Icon.sprite = LockedIcon;
			}

			FlavorIcon.gameObject.SetActive(Model.LevelWodId > 0 && !Model.Locked);

			// The entry is clickable only when unlocked and given an Action. For example, Locked
			// false with Action null stays non-interactable and hides the decoration.
			Interactable = !Model.Locked && Model.Action != null		;

			// Fill, decoration and border colors all come from the tier color for Model.Quality.
			ConsumableTierColors.TierColor tierColor = _craftingSystem.GetQualityColorConfig(Model.Quality);

			Background.ColorReference = tierColor.Fill;
			Decoration.ColorReference = tierColor.Decoration;
			Border.ColorReference = tierColor.Border;
		}
		#endregion

		#region HasButton implementation
		private void OnClick()
		{
			if (Model.Action != null)
			{
				Model.Action.Invoke(Model);
			}
		}
		public Button GetButton()
		{
			return Button;
		}

		public override bool Interactable
		{
			get
			{
				return Button.interactable;
			}
			set
			{
				Button.interactable = value;

				// The decoration is shown only while the button is interactable, so Dispose
				// re-enables both.
				Decoration.gameObject.SetActive(value);
			}
		}
		#endregion
	}
}
