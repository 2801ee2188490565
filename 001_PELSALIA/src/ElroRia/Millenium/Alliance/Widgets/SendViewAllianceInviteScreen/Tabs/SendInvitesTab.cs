/*
 * Lets the user search for players and shows those who can be invited. Typed text is
 * length-checked, then sent in a find-players event with the alliance id. Each recruits-updated
 * event rebuilds the list without the local player or current members. The recruits listener lives
 * only between Activate and Deactivate, and the Update notice shows only when a rebuild yields no
 * entries.
 */
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Events.Dialog;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.Tabs
{
	public class SendInvitesTab : TabWidget<ScreenParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof (SearchInputField))]
		protected SlotContent SearchButton;

		[SerializeField]
		[SlotConstrain(typeof (InformationWidget))]
		protected InformationSlotContent Information;

		[SerializeField]
		[SlotConstrain(typeof (InformationWidget))]
		protected InformationSlotContent Update;

		[SerializeField]
		[SlotConstrain(typeof (EntryList))]
		protected EntryListSlotContent InvitablePlayers;

		[SerializeField]
		private LocalizationKey _inputDescriptionKey;

		[SerializeField] 
		private LocalizationKey _profileDescriptionKey;

		[SerializeField] 
		private ErrorCodes _invalidStringDialogData;

		[SerializeField] 
		protected int MinCharacterLimit = 3;

		[SerializeField] 
		protected int CharacterLimit = 20;
		
		protected override IPromise InitializeData()
		{
			// The label text is the input description, then a line holding a single space, then
			// the profile description.
			Information.Parameters.LabelParameters.LocalizedText = _inputDescriptionKey.Text() + Constants.Environment.NewLine + " " + Constants.Environment.NewLine + _profileDescriptionKey.Text();

			return Promise.All(SpawnContentInLayout(SearchButton, new SearchInputFieldParameters(OnSearchButton)),
				SpawnContentInLayout(Information, Information.Parameters),
				SpawnContentInLayout(InvitablePlayers, null),
				SpawnContentInLayout(Update, Update.Parameters),
				base.InitializeData());
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// Hidden at start so the empty-result notice appears only after an update yields no
			// entries.
			Update.As<InformationWidget>().Visible = false;
		}

		private void OnSearchButton(string value)
		{
			// Null or empty text is ignored without any dialog.
			if (string.IsNullOrEmpty(value))
				return;

			// Both bounds are inclusive: with the defaults 3 and 20, inputs of 2 or 21 characters
			// open the error dialog, while 3 to 20 characters are searched.
			if (value.Length > CharacterLimit)
			{
				EventsManager.SendEvent(new OpenErrorDialog(_invalidStringDialogData));
			}
			else if (value.Length < MinCharacterLimit)
			{
				EventsManager.SendEvent(new OpenErrorDialog(_invalidStringDialogData));
			}
			else
			{
				var allianceSystem = Systems.Get<AllianceSystem>();
				EventsManager.SendEvent(new FindPlayersToJoinAllianceEvent().Set(allianceSystem.AllianceId, value));
			}
		}

		private void OnAllianceRecruitsUpdated(AllianceRecruitsUpdatedEvent eventData)
		{
			InvitablePlayers.Parameters.EntriesParameters = GetInvitablePlayersEntriesParameters();
			InvitablePlayers.As<EntryList>().UpdateData(InvitablePlayers.Parameters);
			Update.As<InformationWidget>().Visible = InvitablePlayers.Parameters.EntriesParameters.Count <= 0;
		}

		private System.Collections.Generic.List<object> GetInvitablePlayersEntriesParameters()
		{
			var allianceRecruitVOs = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.AllianceRecruits;
			var playerId = Systems.Get<AccountSystem>().PlayerId;
			var allianceId = Systems.Get<AllianceSystem>().AllianceId;
			var invitablePlayersEntriesParameters = new System.Collections.Generic.List<object>();
			for (var i = 0; i < allianceRecruitVOs.Count; i++)
			{
				// Skips the local player and anyone whose alliance id equals the current one;
				// candidate state is not filtered, unlike the applications tab.
				if(playerId != allianceRecruitVOs[i].Player.Player.Id && allianceRecruitVOs[i].Player.Player.AllianceId != allianceId)
				{
					invitablePlayersEntriesParameters.Add(new AllianceRecruitEntryParameters(allianceRecruitVOs[i].Player.Player.Name, allianceRecruitVOs[i].Player.Player.Id,
						allianceRecruitVOs[i].AlliancePlayerCandidateState, (int) allianceRecruitVOs[i].Might, allianceRecruitVOs[i].VisualWodId));
				}
			}
			return invitablePlayersEntriesParameters;
		}

		public override IPromise Activate()
		{
			// Added here rather than in AddListeners, so updates arrive only while the tab is
			// active.
			this.Listeners().Add<AllianceRecruitsUpdatedEvent>(OnAllianceRecruitsUpdated);
			// The list is updated with null first, and base activation runs only once that promise
			// resolves.
			return InvitablePlayers.As<EntryList>().UpdateData(null).Then(base.Activate);
		}

		public override void Deactivate()
		{
			base.Deactivate();
			this.RemoveListeners();
		}

		protected override void RemoveListeners()
		{
			// Clears this widget's listeners before the base removal; Deactivate reaches this path
			// too.
			this.Listeners().RemoveAll();
			base.RemoveListeners();
		}
	}
}
