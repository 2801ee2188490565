/*
 * Draws one equipment item: its icon, flavor icon, a frame tinted by quality, and a master-craft
 * marker. InitializeData reapplies the current Model. ApplyParameters loads both sprites by item
 * id and takes the fill, decoration and border colors from the quality's color config.
 */
using UnityEngine.UI;
using UnityEngine;
using Newtonsoft.Json;
using TMPro;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
	public class CraftingEquipmentImage : Widget<CraftingItemAndQualityParameters>
	{
		[SerializeField] protected ImageMoonshots Icon;
		[SerializeField] protected ImageMoonshots Background;
		[SerializeField] protected ImageMoonshots Border;
		[SerializeField] protected ImageMoonshots Decoration;
		[SerializeField] protected ImageMoonshots FlavorIcon;
		[SerializeField] protected ImageMoonshots IsMasterCrafted;

		CraftingSystem _craftingSystem;

		protected override IPromise InitializeData()
		{
			ApplyParameters(Model);
			return Promise.Resolved();
		}

		public override void ApplyParameters(CraftingItemAndQualityParameters parameters)
		{
			base.ApplyParameters(parameters);
			Model = parameters;
			// This is looked up on every call. A parent that calls ApplyParameters directly, as
			// the inventory entry does, then does not rely on InitializeData having run.
			_craftingSystem = Systems.Get<CraftingSystem>();

			AssetProvider.GetSpriteAndSet(_craftingSystem.GetEquipmentIcon(Model.ItemId), Icon);
			AssetProvider.GetSpriteAndSet(_craftingSystem.GetEquipmentFlavorIcon(Model.ItemId), FlavorIcon);
			var itemColor = _craftingSystem.GetQualityColorConfig(Model.Quality);

			Background.ColorReference = itemColor.Fill;
			Decoration.ColorReference = itemColor.Decoration;
			Border.ColorReference = itemColor.Border;
			// The inventory entry fills IsMasterCraft from the equipment's IsWarForged flag.
			IsMasterCrafted.Visible = Model.IsMasterCraft;
		}
	}
}
