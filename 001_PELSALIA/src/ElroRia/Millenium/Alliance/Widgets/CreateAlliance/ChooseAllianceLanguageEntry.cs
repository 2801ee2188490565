/*
 * Shows the alliance language choice and writes it to the shared validator. InitializeData seeds
 * Language with the alliance system's default id, and after spawning, the label shows that
 * language's localized name. The button opens the choose-language screen with the current id
 * preselected and a callback. When the player picks a language, the callback stores the chosen id
 * and refreshes the label.
 */
using System.Linq;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceLanguage;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class ChooseAllianceLanguageEntry : Widget<CreateAllianceEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(SectionTitle))]
		protected SectionTitleSlotContent Title;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent MoreButton;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Description;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent SelectedLanguageLabel;

		protected override IPromise InitializeData()
		{
			// Set before spawning, so the label has a value in OnInitialized and the validator
			// holds a language even if the screen is never opened.
			Model.CreateAllianceValidator.Language = Systems.Get<AllianceSystem>().GetAllianceDefaultLanguageWodId();
			MoreButton.Parameters.Action = OnButtonClicked;

			return Promise.All(SpawnContentInLayout(Title, Title.Parameters),
				SpawnContentInLayout(MoreButton, MoreButton.Parameters),
				SpawnContentInLayout(Description, Description.Parameters),
				SpawnContentInLayout(SelectedLanguageLabel, SelectedLanguageLabel.Parameters));
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// The label widget exists only after spawning, so the first refresh happens here
			// rather than in InitializeData.
			RefreshLanguageLabel();
		}

		private void RefreshLanguageLabel()
		{
			SelectedLanguageLabel.As<LabelWidget>().SetText(Systems.Get<LanguageLocalizerSystem>()
			                                                       .GetLocalizedLanguageName(
				                                                       Model.CreateAllianceValidator.Language));
		}

		private void OnButtonClicked()
		{
			var screenName = Systems.Get<AllianceSystem>().AllianceHelper
			                        .GetAllianceManageScreenCategoryNameByType(ManageAllianceScreenCategoryType
				                        .ChooseLanguage);
			// Nothing is returned from the screen directly; the chosen id comes back only through
			// OnSelectedLanguage.
			EventsManager.SendEvent(new OpenScreen().Set(screenName,
				new ChooseAllianceLanguageScreenParameters
				{
					PreselectedLanguageId = Model.CreateAllianceValidator.Language,
					OnSelectedLanguage    = OnSelectedLanguage
				}));
		}

		/// <summary>
		/// Keeps the validator and the label in step with each selection.
		/// </summary>
		private void OnSelectedLanguage(int id)
		{
			Model.CreateAllianceValidator.Language = id;
			RefreshLanguageLabel();
		}
	}
}
