/*
 * Draws a crafting item icon inside a colored frame, with decoration and shadow shown only for
 * interactable items. InitializeData reapplies the current Model. Other entries call
 * ApplyParameters directly.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using Newtonsoft.Json;
using TMPro;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
	public class CraftingItemImage : Widget<CraftingItemImageParameters>
	{
		[SerializeField] protected ImageMoonshots Icon;
		[SerializeField] protected ImageMoonshots Background;
		[SerializeField] protected ImageMoonshots Border;
		[SerializeField] protected ImageMoonshots Decoration;
		[SerializeField] protected GameObject Shadow;

		protected override IPromise InitializeData()
		{
			ApplyParameters(Model);
			return Promise.Resolved();
		}

		public override void ApplyParameters(CraftingItemImageParameters parameters)
		{
			base.ApplyParameters(parameters);
			Model = parameters;

			// A null or empty icon name leaves the sprite already shown.
			if (!String.IsNullOrEmpty(Model.Icon))
			{
				AssetProvider.GetSpriteAndSet(Model.Icon, Icon);
			}

			// Without a color config, the frame keeps its existing colors.
			if (Model.Color != null)
			{
				Background.ColorReference = Model.Color.Fill;
				Decoration.ColorReference = Model.Color.Decoration;
				Border.ColorReference = Model.Color.Border;
			}

			Decoration.Visible = Model.IsInteractable;
			// The shadow is optional, so an unassigned one is skipped.
			if (Shadow != null)
			{
				Shadow.SetActive(Model.IsInteractable);
			}
		}
	}
}
