using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen
{
	public class AllianceRecruitEntry : AllianceMembersEntryBase<AllianceRecruitEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof (DefaultButtonWidget))]
		protected DefaultButtonSlotContent NegativeButton;

		private List<AllianceInvitation> _invitationParameters;

		[SerializeField]
		protected LocalizationKey BlockKey;

		[SerializeField]
		protected LocalizationKey UnblockKey;

		[SerializeField]
		private LocalizationKey _declineKey;

		[SerializeField]
		private LocalizationKey _invitedKey;

		[SerializeField]
		private LocalizationKey _remindKey;

		[SerializeField]
		private LocalizationKey _cancelKey;

		[SerializeField]
		private LocalizationKey _inviteKey;

		[SerializeField]
		private LocalizationKey _acceptKey;

		[SerializeField]
		private LocalizationKey _mutePlayerKey;

		[SerializeField]
		private LocalizationKey _unMutePlayerKey;
		
		protected override IPromise InitializeData()
		{
			AffirmativeButton.Parameters.LocId = GetAffirmativeLocaKey();
			AffirmativeButton.Parameters.Enabled = (Model.AlliancePlayerCandidateState != AlliancePlayerCandidateState.InvitationPending);
			return Promise.All(base.InitializeData(), SpawnNegativeButton());
		}

		protected override void InitializeParameters()
		{
			base.InitializeParameters();
			_invitationParameters = new List<AllianceInvitation>();
			var allianceSystem = Systems.Get<AllianceSystem>();
			var invitation = new AllianceInvitation
			{
				AllianceId = allianceSystem.AllianceId,
				PlayerId = Model.MemberId
			};
			_invitationParameters.Add(invitation);
		}

		protected override IPromise OnDataChanged()
		{	
			AffirmativeButton.Parameters.Enabled = (Model.AlliancePlayerCandidateState != AlliancePlayerCandidateState.InvitationPending);

			var negativeButtonAction = GetNegativeButtonAction();
			if (negativeButtonAction != null)
			{
				if (NegativeButton.contentInstance == null)
				{
					SpawnNegativeButton();
				}
				else
				{
					var negativeLocaKey = GetNegativeLocaKey();

					NegativeButton.Parameters.Action = negativeButtonAction;
					NegativeButton.Parameters.LocId = negativeLocaKey;
					NegativeButton.As<DefaultButtonWidget>().ApplyParameters(NegativeButton.Parameters);
					NegativeButton.As<DefaultButtonWidget>().Visible = true;
				}
			}
			else
			{
				if (NegativeButton.contentInstance != null)
				{
					NegativeButton.As<DefaultButtonWidget>().Visible = false;
				}
			}			

			return base.OnDataChanged();
		}

		protected override Action GetAffirmitiveButtonAction()
		{
			if (!Model.IsBlockScreen)
			{
				switch (Model.AlliancePlayerCandidateState)
				{
					case AlliancePlayerCandidateState.ApplicationPending:
						return OnAccept;
					case AlliancePlayerCandidateState.InviteExpired:
						return OnRemind;
					case AlliancePlayerCandidateState.ReadyForInvite:
						return OnInvite;
				}
			}
			else
			{
				switch (Model.AllianceManageState)
				{
					case AllianceManageCandidateState.BlockPlayer:
						return OnBlock;
					case AllianceManageCandidateState.UnblockPlayer:
						return OnUnBlock;
					case AllianceManageCandidateState.MutePlayer:
						return OnMutePlayer;
					case AllianceManageCandidateState.UnmutePlayer:
						return OnUnMutePlayer;
				}
			}
			return null;
		}

		protected virtual Action GetNegativeButtonAction()
		{
			switch (Model.AlliancePlayerCandidateState)
			{
				case AlliancePlayerCandidateState.ApplicationPending:
					return OnDecline;
				case AlliancePlayerCandidateState.InvitationPending:
					return OnCancle;
				case AlliancePlayerCandidateState.InviteExpired:
					return OnCancle;
			}
			return null;
		}

		protected override LocalizationKey GetAffirmativeLocaKey()
		{
			if (!Model.IsBlockScreen)
			{
				switch (Model.AlliancePlayerCandidateState)
				{
					case AlliancePlayerCandidateState.ApplicationPending:
						return _acceptKey;
					case AlliancePlayerCandidateState.InvitationPending:
						return _invitedKey;
					case AlliancePlayerCandidateState.InviteExpired:
						return _remindKey;
					case AlliancePlayerCandidateState.ReadyForInvite:
						return _inviteKey;
				}
			}
			else
			{
				switch (Model.AllianceManageState)
				{
					case AllianceManageCandidateState.BlockPlayer:
						return BlockKey;
					case AllianceManageCandidateState.BlockAlliance:
						return BlockKey;
					case AllianceManageCandidateState.UnblockPlayer:
						return UnblockKey;
					case AllianceManageCandidateState.UnblockAlliance:
						return UnblockKey;
					case AllianceManageCandidateState.MutePlayer:
						return _mutePlayerKey;
					case AllianceManageCandidateState.UnmutePlayer:
						return _unMutePlayerKey;
				}
			}
			return null;
		}

		protected virtual LocalizationKey GetNegativeLocaKey()
		{
			switch (Model.AlliancePlayerCandidateState)
			{
				case AlliancePlayerCandidateState.ApplicationPending:
					return _declineKey;
				case AlliancePlayerCandidateState.InvitationPending:
					return _cancelKey;
				case AlliancePlayerCandidateState.InviteExpired:
					return _cancelKey;
			}
			return null;
		}

		private IPromise SpawnNegativeButton()
		{
			var negativeButtonAction = GetNegativeButtonAction();
			if (negativeButtonAction != null)
			{
				var negativeLocaKey = GetNegativeLocaKey();

				NegativeButton.Parameters.Action = negativeButtonAction;
				NegativeButton.Parameters.LocId = negativeLocaKey;
				return SpawnContentInLayout(NegativeButton, NegativeButton.Parameters);
			}
			return Promise.Resolved();
		}

		private void OnCancle()
		{
			EventsManager.SendEvent(new CancelAllianceSentInvitesEvent().Set(_invitationParameters));
		}

		private void OnRemind()
		{
			EventsManager.SendEvent(new RemindAllianceCandidateEvent().Set(_invitationParameters));
		}

		private void OnInvite()
		{
			EventsManager.SendEvent(new SendAllianceInviteEvent().Set(_invitationParameters));
		}

		private void OnDecline()
		{
			var allianceSystem = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new DecideAllianceCandidateApplicationEvent().Set(allianceSystem.AllianceId, Model.MemberId, AllianceApplicationDecision.Withdraw));
		}

		private void OnAccept()
		{
			var allianceSystem = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new DecideAllianceCandidateApplicationEvent().Set(allianceSystem.AllianceId, Model.MemberId, AllianceApplicationDecision.Accept));
		}

		protected virtual void OnBlock()
		{
			var allianceSystem = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new BlockUnblockPlayersEvent().Set(allianceSystem.AllianceId, new List<BlockUnblockPlayerParameters>
			{
				new BlockUnblockPlayerParameters
				{
					TargetPlayerId = Model.MemberId,
					ShouldBlockPlayer = AllianceBlockPlayer.TargetShouldBeBlocked,
				},
			}));
		}

		protected virtual void OnUnBlock()
		{
			var allianceSystem = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new BlockUnblockPlayersEvent().Set(allianceSystem.AllianceId, new List<BlockUnblockPlayerParameters>
			{
				new BlockUnblockPlayerParameters
				{
					TargetPlayerId = Model.MemberId,
					ShouldBlockPlayer = AllianceBlockPlayer.TargetShouldBeUnBlocked,
				},
			}));
		}

		private void OnMutePlayer()
		{
			
		}

		private void OnUnMutePlayer()
		{
			
		}
	}
}
