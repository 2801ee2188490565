/*
 * Turns alliance UI events into server commands. AddListeners registers one handler per event
 * type, and each handler copies fields from the event into a matching command and sends it through
 * SendCommand. Most handlers send exactly one command. The store-items handler sends a second
 * command that is chained to the first. RemoveListeners clears all these registrations, so calling
 * AddListeners twice without removing them in between would register each handler twice on the
 * same collection.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
	public class AllianceNetworkHandler : NetworkHandler
	{
		public override void AddListeners()
		{
			// The order of registration doesn't matter, because each event type maps to its own
			// handler. ChangeAllianceMemberRankEvent goes to OnPromoteAllianceMember, which sends
			// the command with RankWodId, so it carries whatever rank the event names.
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

		/// <summary>
		/// A lookup by alliance id only, with no other parameters.
		/// </summary>
		private void OnGetAllianceQuery(GetAllianceQueryEvent eventData) => SendCommand(new GetAllianceQueryCommand(eventData.AllianceId));

		/// <summary>
		/// AllowAutomaticRecruitment is sent as given, so the same command turns open recruitment
		/// on or off.
		/// </summary>
		private void OnSetAllianceOpenRecruitmentOption(SetAllianceOpenRecruitmentOptionEvent eventData)
			=> SendCommand(new SetAllianceOpenRecruitmentOptionCommand(eventData.AllianceId, eventData.AllowAutomaticRecruitment));

		/// <summary>
		/// Sending, reminding and cancelling invites all pass the event's InvitationParameters
		/// through unchanged.
		/// </summary>
		private void OnSendAllianceInvite(SendAllianceInviteEvent eventData)
			=> SendCommand(new SendAllianceInviteCommand(eventData.InvitationParameters));

		private void OnRemindAllianceCandidate(RemindAllianceCandidateEvent eventData)
			=> SendCommand(new RemindAllianceCandidateCommand(eventData.InvitationParameters));

		private void OnGetBlockedPlayers(GetBlockedPlayersQueryEvent eventData)
			=> SendCommand(new GetBlockedPlayersQueryCommand(eventData.AllianceId));

		private void OnGetBlockedAlliance(GetBlockedAllianceQueryEvent eventData)
			=> SendCommand(new GetBlockedAllianceQueryCommand(eventData.AllianceId));

		/// <summary>
		/// The player name pattern goes to the server as is, and no matching happens on this side.
		/// </summary>
		private void OnFindPlayersToJoinAlliance(FindPlayersToJoinAllianceEvent eventData)
			=> SendCommand(new FindPlayersToJoinAllianceCommand(eventData.AllianceId, eventData.PlayerNamePattern));

		/// <summary>
		/// A single command with a boolean covers both accepting and rejecting an application.
		/// </summary>
		private void OnDecideAllianceCandidateApplication(DecideAllianceCandidateApplicationEvent eventData)
			=> SendCommand(new DecideAllianceCandidateApplicationCommand(eventData.AllianceId, eventData.CandidateId,
				eventData.ShouldAcceptApplication));

		private void OnCancelAllianceSentInvites(CancelAllianceSentInvitesEvent eventData)
			=> SendCommand(new CancelAllianceSentInvitesCommand(eventData.InvitationParameters));

		/// <summary>
		/// Blocking and unblocking share one command, and the target list is forwarded as a whole.
		/// </summary>
		private void OnBlockUnblockPlayers(BlockUnblockPlayersEvent eventData)
			=> SendCommand(new BlockUnblockPlayersCommand(eventData.AllianceId, eventData.TargetPlayers));

		private void OnBlockUnblockAlliance(BlockUnblockAllianceEvent eventData)
			=> SendCommand(new BlockUnblockAllianceCommand(eventData.AllianceId, eventData.TargetAlliances));

		private void OnTransferAllianceLeader(TransferAllianceLeaderEvent eventData)
			=> SendCommand(new TransferAllianceLeaderCommand(eventData.AllianceId, eventData.NewAllianceLeaderId));

		/// <summary>
		/// The command is built with the alliance id, then the target player id, then the rank wod
		/// id, in that order.
		/// </summary>
		private void OnPromoteAllianceMember(ChangeAllianceMemberRankEvent eventData)
			=> SendCommand(new ChangeAllianceMemberRankCommmand(eventData.AllianceId, eventData.PromotedPlayerId, eventData.RankWodId));

		private void OnLeaveAlliance(LeaveAllianceEvent eventData) => SendCommand(new LeaveAllianceCommand(eventData.AllianceId));

		/// <summary>
		/// PlayerToKickIds is passed as one collection, so several members can go in a single
		/// command.
		/// </summary>
		private void OnKickAllianceMember(KickAllianceMemberEvent eventData)
			=> SendCommand(new KickAllianceMemberCommand(eventData.AllianceId, eventData.PlayerToKickIds));

		private void OnJoinAlliance(JoinAllianceEvent eventData)
			=> SendCommand(new JoinAllianceCommand(eventData.AllianceId));

		private void OnGetAllianceMembersQuery(GetAllianceMembersQueryEvent eventData)
			=> SendCommand(new GetAllianceMembersQueryCommand(eventData.AllianceId));

		/// <summary>
		/// The only handler here that sends no alliance id; it sends just a name pattern.
		/// </summary>
		private void OnGetAllianceCandidatesForPlayer(GetAllianceCandidatesForPlayerEvent eventData)
			=> SendCommand(new GetAllianceCandidatesForPlayerCommand(eventData.AllianceNamePattern));

		private void OnDisbandAlliance(DisbandAllianceEvent eventData) => SendCommand(new DisbandAllianceCommand(eventData.AllianceId));

		/// <summary>
		/// The constructor order is alliance id, consumable wod id, tag, name, purchase flag, which
		/// differs from the order the event's fields suggest.
		/// </summary>
		private void OnChangeNameTagAlliance(ChangeNameTagAllianceEvent eventData)
			=> SendCommand(new ChangeAllianceNameTagCommand(eventData.AllianceId, eventData.ConsumableWodId, eventData.Tag, eventData.Name,
				eventData.PurchaseAndUse));

		/// <summary>
		/// The arguments go in the order name, description, icon wod id, language, tag, and the
		/// constructor depends on this order.
		/// </summary>
		private void OnCreateAlliance(CreateAllianceEvent eventData)
			=> SendCommand(new CreateAllianceCommand(eventData.Name, eventData.Description, eventData.IconWodId, eventData.Language, eventData.Tag));

		/// <summary>
		/// Sends the alliance id together with the event's Id.
		/// </summary>
		private void OnSeekForAllianceHelp(SeekForAllianceHelpEvent eventData)
			=> SendCommand(new SeekForAllianceHelpCommand(eventData.AllianceId, eventData.Id));

		/// <summary>
		/// TaskWodIds is sent as one collection in a single help command.
		/// </summary>
		private void OnHelpAllianceMembers(HelpAllianceMembersEvent eventData)
			=> SendCommand(new HelpAllianceMembersCommand(eventData.AllianceId, eventData.TaskWodIds));

		private void OnGetAllianceHelpQuery(GetAllianceHelpQueryEvent eventData)
			=> SendCommand(new GetAllianceHelpQueryCommand(eventData.AllianceId));

		private void OnGetAllianceStoreItemsEvents(GetAllianceStoreItemsEvents eventData)
		{
			// The wished-items command is not sent here directly; it is sent from the continuation
			// given to Then on the store-items command's result.
			SendCommand(new GetAllianceStoreItemsCommand(eventData.AllianceId)).Then(
				() => SendCommand(new GetAllianceCatalogWishedItemsCommand(eventData.AllianceId)));
		}

		private void OnChangeAllianceLanguageEvent(ChangeAllianceLanguageEvent eventData)
		{
			// Language is identified by a wod id rather than by text.
			SendCommand(new ChangeAllianceLanguageCommand(eventData.AllianceId, eventData.NewLanguageWodId));
		}
		
		private void OnChangeAllianceHeadlineEvent(ChangeAllianceHeadlineEvent eventData)
		{
			// Headline and description are separate commands, so each can change without the
			// other.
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
		/// Clears the registrations made in AddListeners through the same Listeners() collection.
		/// </summary>
		public override void RemoveListeners() => this.Listeners().RemoveAll();
	}
}
