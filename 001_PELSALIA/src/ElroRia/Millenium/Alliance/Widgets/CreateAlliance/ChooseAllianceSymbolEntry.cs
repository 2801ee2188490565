/*
 * Shows the alliance symbol choice. InitializeData writes the alliance system's default symbol id
 * to the validator and points the image at that id's sprite. The button opens the choose-symbol
 * screen with the current id and a callback. The callback stores the new id and swaps the sprite.
 */
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class ChooseAllianceSymbolEntry : Widget<CreateAllianceEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(SectionTitle))]
		protected SectionTitleSlotContent Title;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent MoreButton;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent SymbolImage;

		protected override IPromise InitializeData()
		{
			// The id must be set before the sprite lookup on the next line, which reads it back
			// from the validator.
			Model.CreateAllianceValidator.IconWodId = Systems.Get<AllianceSystem>().GetDefaultAllianceSymbol();
			SymbolImage.Parameters.SpriteId =
				Systems.Get<AllianceSystem>().GetSymbolSpriteById(Model.CreateAllianceValidator.IconWodId);

			MoreButton.Parameters.Action = OnButtonClicked;

			return Promise.All(
				SpawnContentInLayout(Title, Title.Parameters),
				SpawnContentInLayout(MoreButton, MoreButton.Parameters),
				SpawnContentInLayout(SymbolImage, SymbolImage.Parameters));
		}

		private void OnButtonClicked()
		{
			var screenName = Systems.Get<AllianceSystem>().AllianceHelper
			                        .GetAllianceManageScreenCategoryNameByType(ManageAllianceScreenCategoryType
				                        .ChooseSymbol);
			// The screen reports the choice only through OnSymbolChanged.
			EventsManager.SendEvent(new OpenScreen().Set(screenName,
				new ChooseAllianceSymbolScreenParameters
				{
					OnSymbolChanged    = OnSymbolChanged,
					SelectedSymbolId = Model.CreateAllianceValidator.IconWodId
				}));
		}

		/// <summary>
		/// Updates the id and the sprite together, so the image always matches the validator's
		/// IconWodId.
		/// </summary>
		private void OnSymbolChanged(int id)
		{
			Model.CreateAllianceValidator.IconWodId = id;
			SymbolImage.As<ImageWidget>().SetSprite(Systems.Get<AllianceSystem>().GetSymbolSpriteById(id));
		}
	}
}
