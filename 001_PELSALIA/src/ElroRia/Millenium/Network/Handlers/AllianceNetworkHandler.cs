using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
	/// <summary>
	/// Turns alliance requests into server commands, one command for each event.
	/// </summary>
	public class AllianceNetworkHandler : NetworkHandler
	{
		public override void AddListeners()
		{
			// Every handler registered here must have a matching removal; RemoveListeners clears
			// them all at once.
			this.Listeners()
				.Add<CreateAllianceEvent>(OnCreateAlliance)
				.Add<ChangeNameTagAllianceEvent>(OnChangeNameTagAlliance)
				.Add<DisbandAllianceEvent>(OnDisbandAlliance)
				.Add<GetAllianceCandidatesForPlayerEvent>(OnGetAllianceCandidatesForPlayer)
				.Add<GetAllianceMembersQueryEvent>(OnGetAllianceMembersQuery)
				.Add<JoinAllianceEvent>(OnJoinAlliance)
				.Add<KickAllianceMemberEvent>(OnKickAllianceMember)
				.Add<LeaveAllianceEvent>(OnLeaveAlliance)
				.Add<ChangeAllianceMemberRankEvent>(OnPromoteAllianceMember)
				.Add<TransferAllianceLeaderEvent>(OnTransferAllianceLeader)
				.Add<BlockUnblockAllianceEvent>(OnBlockUnblockAlliance)
				.Add<BlockUnblockPlayersEvent>(OnBlockUnblockPlayers)
				.Add<CancelAllianceSentInvitesEvent>(OnCancelAllianceSentInvites)
				.Add<DecideAllianceCandidateApplicationEvent>(OnDecideAllianceCandidateApplication)
				.Add<FindPlayersToJoinAllianceEvent>(OnFindPlayersToJoinAlliance)
				.Add<GetBlockedAllianceQueryEvent>(OnGetBlockedAlliance)
				.Add<GetBlockedPlayersQueryEvent>(OnGetBlockedPlayers)
				.Add<RemindAllianceCandidateEvent>(OnRemindAllianceCandidate)
				.Add<SendAllianceInviteEvent>(OnSendAllianceInvite)
				.Add<SetAllianceOpenRecruitmentOptionEvent>(OnSetAllianceOpenRecruitmentOption)
				.Add<GetAllianceHelpQueryEvent>(OnGetAllianceHelpQuery)
				.Add<HelpAllianceMembersEvent>(OnHelpAllianceMembers)
				.Add<SeekForAllianceHelpEvent>(OnSeekForAllianceHelp)
				.Add<GetAllianceQueryEvent>(OnGetAllianceQuery)
				.Add<GetAllianceStoreItemsEvents>(OnGetAllianceStoreItemsEvents)
				.Add<ChangeAllianceLanguageEvent>(OnChangeAllianceLanguageEvent)
				.Add<ChangeAllianceHeadlineEvent>(OnChangeAllianceHeadlineEvent)
				.Add<ChangeAllianceDescriptionEvent>(OnChangeAllianceDescriptionEvent)
				.Add<AllianceProfileQueryEvent>(OnAllianceProfileQueryEvent);
		}

		private void OnGetAllianceQuery(GetAllianceQueryEvent obj) => SendCommand(new GetAllianceQueryCommand(obj.AllianceId));

		private void OnSetAllianceOpenRecruitmentOption(SetAllianceOpenRecruitmentOptionEvent obj)
			=> SendCommand(new SetAllianceOpenRecruitmentOptionCommand(obj.AllianceId, obj.AllowAutomaticRecruitment));

		private void OnSendAllianceInvite(SendAllianceInviteEvent obj)
			=> SendCommand(new SendAllianceInviteCommand(obj.InvitationParameters));

		private void OnRemindAllianceCandidate(RemindAllianceCandidateEvent obj)
			=> SendCommand(new RemindAllianceCandidateCommand(obj.InvitationParameters));

		private void OnGetBlockedPlayers(GetBlockedPlayersQueryEvent obj)
			=> SendCommand(new GetBlockedPlayersQueryCommand(obj.AllianceId));

		private void OnGetBlockedAlliance(GetBlockedAllianceQueryEvent obj)
			=> SendCommand(new GetBlockedAllianceQueryCommand(obj.AllianceId));

		private void OnFindPlayersToJoinAlliance(FindPlayersToJoinAllianceEvent obj)
			=> SendCommand(new FindPlayersToJoinAllianceCommand(obj.AllianceId, obj.PlayerNamePattern));

		private void OnDecideAllianceCandidateApplication(DecideAllianceCandidateApplicationEvent obj)
			=> SendCommand(new DecideAllianceCandidateApplicationCommand(obj.AllianceId, obj.CandidateId,
				obj.ShouldAcceptApplication));

		private void OnCancelAllianceSentInvites(CancelAllianceSentInvitesEvent obj)
			=> SendCommand(new CancelAllianceSentInvitesCommand(obj.InvitationParameters));

		private void OnBlockUnblockPlayers(BlockUnblockPlayersEvent obj)
			=> SendCommand(new BlockUnblockPlayersCommand(obj.AllianceId, obj.TargetPlayers));

		private void OnBlockUnblockAlliance(BlockUnblockAllianceEvent obj)
			=> SendCommand(new BlockUnblockAllianceCommand(obj.AllianceId, obj.TargetAlliances));

		private void OnTransferAllianceLeader(TransferAllianceLeaderEvent obj)
			=> SendCommand(new TransferAllianceLeaderCommand(obj.AllianceId, obj.NewAllianceLeaderId));

		/// <summary>
		/// The handler name says promote, but it sends the generic rank change command with the
		/// given rank.
		/// </summary>
		private void OnPromoteAllianceMember(ChangeAllianceMemberRankEvent obj)
			=> SendCommand(new ChangeAllianceMemberRankCommmand(obj.AllianceId, obj.PromotedPlayerId, obj.RankWodId));

		private void OnLeaveAlliance(LeaveAllianceEvent obj) => SendCommand(new LeaveAllianceCommand(obj.AllianceId));

		private void OnKickAllianceMember(KickAllianceMemberEvent obj)
			=> SendCommand(new KickAllianceMemberCommand(obj.AllianceId, obj.PlayerToKickIds));

		private void OnJoinAlliance(JoinAllianceEvent obj)
			=> SendCommand(new JoinAllianceCommand(obj.AllianceId));

		private void OnGetAllianceMembersQuery(GetAllianceMembersQueryEvent obj)
			=> SendCommand(new GetAllianceMembersQueryCommand(obj.AllianceId));

		private void OnGetAllianceCandidatesForPlayer(GetAllianceCandidatesForPlayerEvent obj)
			=> SendCommand(new GetAllianceCandidatesForPlayerCommand(obj.AllianceNamePattern));

		private void OnDisbandAlliance(DisbandAllianceEvent obj) => SendCommand(new DisbandAllianceCommand(obj.AllianceId));

		/// <summary>
		/// Tag and name are changed together in one command, with optional purchase of the
		/// consumable.
		/// </summary>
		private void OnChangeNameTagAlliance(ChangeNameTagAllianceEvent obj)
			=> SendCommand(new ChangeAllianceNameTagCommand(obj.AllianceId, obj.ConsumableWodId, obj.Tag, obj.Name,
				obj.PurchaseAndUse));

		private void OnCreateAlliance(CreateAllianceEvent obj)
			=> SendCommand(new CreateAllianceCommand(obj.Name, obj.Description, obj.IconWodId, obj.Language, obj.Tag));

		private void OnSeekForAllianceHelp(SeekForAllianceHelpEvent obj)
			=> SendCommand(new SeekForAllianceHelpCommand(obj.AllianceId, obj.Id));

		private void OnHelpAllianceMembers(HelpAllianceMembersEvent obj)
			=> SendCommand(new HelpAllianceMembersCommand(obj.AllianceId, obj.TaskWodIds));

		private void OnGetAllianceHelpQuery(GetAllianceHelpQueryEvent obj)
			=> SendCommand(new GetAllianceHelpQueryCommand(obj.AllianceId));

		/// <summary>
		/// The second command is sent only after the first has completed through Then, so the
		/// wished items request always follows the store items request.
		/// </summary>
		private void OnGetAllianceStoreItemsEvents(GetAllianceStoreItemsEvents eventData)
		{
			// If the store items command fails, this code never sends the wished items command.
			SendCommand(new GetAllianceStoreItemsCommand(eventData.AllianceId)).Then(
				() => SendCommand(new GetAllianceCatalogWishedItemsCommand(eventData.AllianceId)));
		}

		private void OnChangeAllianceLanguageEvent(ChangeAllianceLanguageEvent eventData)
		{
			SendCommand(new ChangeAllianceLanguageCommand(eventData.AllianceId, eventData.NewLanguageWodId));
		}
		
		private void OnChangeAllianceHeadlineEvent(ChangeAllianceHeadlineEvent eventData)
		{
			SendCommand(new ChangeAllianceHeadlineCommand(eventData.AllianceId, eventData.NewAllianceHeadline));
		}

		private void OnChangeAllianceDescriptionEvent(ChangeAllianceDescriptionEvent eventData)
		{
			SendCommand(new ChangeAllianceDescriptionCommand(eventData.AllianceId, eventData.NewAllianceDescription));
		}

		private void OnAllianceProfileQueryEvent(AllianceProfileQueryEvent eventData)
		{
			SendCommand(new AllianceProfileQueryCommand(eventData.AllianceId));
		}

		/// <summary>
		/// Removes every listener at once, matching AddListeners as a whole.
		/// </summary>
		public override void RemoveListeners() => this.Listeners().RemoveAll();
	}
}
