/*
 * Lists pending alliance applications. Activating the tab, or receiving a membership request
 * event, sends a find-players event for the current alliance. The resulting recruits-updated event
 * rebuilds the list from the recruitment handler and switches between the list and the information
 * widget. Listeners are registered in AddListeners, and RemoveListeners clears all of them.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.Tabs {
	public class ApplicationsTab : TabWidget<ScreenParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof (EntryList))]
		protected EntryListSlotContent Applications;

		[SerializeField]
		[SlotConstrain(typeof (InformationWidget))]
		protected InformationSlotContent Information;

		/// <summary>
		/// Spawns both slots alongside the base initialization; the list starts with null
		/// parameters and gets its entries on the first recruits update.
		/// </summary>
		protected override IPromise InitializeData()
		{
			return Promise.All(
				SpawnContentInLayout(Applications, null),
				SpawnContentInLayout(Information, Information.Parameters),
				base.InitializeData()
				);
		}

		public override IPromise Activate()
		{
			SendFindPlayersJoinAllianceEvent();
			return base.Activate();
		}

		private void OnAllianceRecruitsUpdated(AllianceRecruitsUpdatedEvent eventData)
		{
			Applications.Parameters.EntriesParameters = GetApplicationEntriesParameters();
			// True when nothing is pending: with zero entries the list is hidden and the
			// information widget shown, and with one or more it is the reverse.
			var count = Applications.Parameters.EntriesParameters.Count <= 0;
			Applications.As<EntryList>().UpdateData(Applications.Parameters);
			Applications.As<EntryList>().Visible = !count;
			Information.As<InformationWidget>().Visible = count;
		}

		private System.Collections.Generic.List<object> GetApplicationEntriesParameters()
		{
			var allianceRecruitVOs = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.AllianceRecruits;
			var applicationsList = new System.Collections.Generic.List<object>();
			for (var i = 0; i < allianceRecruitVOs.Count; i++)
			{
				// Only ApplicationPending recruits are kept; might is cast to int, so 1234.9
				// becomes 1234.
				if(allianceRecruitVOs[i].AlliancePlayerCandidateState == Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AlliancePlayerCandidateState.ApplicationPending)
				{
					applicationsList.Add(new AllianceRecruitEntryParameters(allianceRecruitVOs[i].Player.Player.Name, allianceRecruitVOs[i].Player.Player.Id,
						allianceRecruitVOs[i].AlliancePlayerCandidateState, (int) allianceRecruitVOs[i].Might, allianceRecruitVOs[i].VisualWodId));
				}
			}
			return applicationsList;
		}

		private void OnAllianceReceivedMembershipRequestEvent(AllianceReceivedMembershipRequestEvent eventData)
		{
			SendFindPlayersJoinAllianceEvent();
		}

		private void SendFindPlayersJoinAllianceEvent()
		{
			var allianceSystem = Systems.Get<AllianceSystem>();
			// The empty string is sent as the search text, whereas SendInvitesTab sends the typed
			// query.
			EventsManager.SendEvent(new FindPlayersToJoinAllianceEvent().Set(allianceSystem.AllianceId, string.Empty));
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners()
				.Add<AllianceRecruitsUpdatedEvent>(OnAllianceRecruitsUpdated)
				.Add<AllianceReceivedMembershipRequestEvent>(OnAllianceReceivedMembershipRequestEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
		}
	}
}
