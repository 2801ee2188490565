/*
 * Lists every language id from LanguageLocalizerSystem as a selectable entry with its localized
 * name, and preselects the entry whose id equals Model.PreselectedLanguageId. Each entry reports
 * its id through OnLanguageChosen when it becomes selected. _selectedLanguage holds the last id
 * reported and stays 0 until some entry reports one. On confirm, OnConfirm hands that id to the
 * caller's callback, sends a ChangeAllianceLanguageEvent only when the player has an alliance, and
 * then closes the screen.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceLanguage;
using ElroRia.Millenium.UI.Widgets.Screens;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage
{
	public class ChooseAllianceLanguageScreen : ScreenWidget<ChooseAllianceLanguageScreenParameters>
	{
		#region Serialized Fields
		[SerializeField][SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

		[SerializeField]
		[SlotConstrain(typeof(ScreenTitleBar))]
		protected StringSlotContent TitleBar;
		
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent LanguageList;
		
		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent ConfirmButton;
		
		[SerializeField]
		[SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent Information;
		#endregion
		
		#region Private Fields
		private int _selectedLanguage;
		#endregion

		#region Overrides
		protected override IPromise InitializeData()
		{
			// The entries are built first because the same pass also finds the index to preselect,
			// which is returned through selIndex.
			LanguageList.Parameters.EntriesParameters = GetLanguageEntryParameters(out var selIndex);
			LanguageList.Parameters.SelectedIndex = selIndex;
			ConfirmButton.Parameters.Action = OnConfirm;
			
			// Each spawn is wrapped in a lambda, so the sequence starts it only after the previous
			// one; the slots therefore appear in the listed order.
			return Promise.Sequence(
				() => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
				() => SpawnContentInLayout(Information, Information.Parameters),
				() => SpawnContentInLayout(LanguageList, LanguageList.Parameters),
				() => SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters),
				() => SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters)
			);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Example: ids [3, 7, 9] with preselected 7 give selIndex 1. If no id matches, selIndex
		/// stays 0. If ids repeat, the last match wins. An empty id list gives an empty result.
		/// </summary>
		private List<object> GetLanguageEntryParameters(out int selIndex)
		{
			List<object> result = new List<object>();
			List<int> languageIds = Systems.Get<LanguageLocalizerSystem>().GetLanguageWodIds();
			selIndex = 0;
			for (int i = 0; i < languageIds.Count; i++)
			{
				result.Add(new AllianceLanguageEntryParameters
				{
					EntryId = languageIds[i],
					OnEntrySelected = OnLanguageChosen,
					Text = Systems.Get<LanguageLocalizerSystem>().GetLocalizedLanguageName(languageIds[i])
				});
				if (languageIds[i] == Model.PreselectedLanguageId)
				{
					selIndex = i;
				}
			}

			return result;
		}

		private void OnLanguageChosen(int language)
		{
			_selectedLanguage = language;
		}

		/// <summary>
		/// The callback runs before the alliance event. The event is sent only when the player has
		/// an alliance, and it carries the current AllianceId. The screen is closed in both cases.
		/// </summary>
		private void OnConfirm()
		{
			Model.OnSelectedLanguage?.Invoke(_selectedLanguage);
			if(Systems.Get<AllianceSystem>().PlayerAlliance != null)
				EventsManager.SendEvent(new ChangeAllianceLanguageEvent().Set(Systems.Get<AllianceSystem>().AllianceId, _selectedLanguage));
			EventsManager.SendEvent(new CloseActiveScreen());
		}
		#endregion
	}
}
