/*
 * Defines the alliance game events that are passed through the shared event system, including
 * events that start alliance actions and events that deliver server results. Each class derives
 * from GameEvent. Classes with a payload expose a Set method that fills the properties and returns
 * the same instance, so `new X().Set(...)` can be handed straight to a send call. Classes with no
 * members carry meaning by their type alone and can be sent by type, as IncentivizedAllianceHelper
 * does with SendEvent<T>(). Set assigns list and message references as given rather than copying
 * them, so a caller's later changes to a list show through to handlers.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Player;
using Player = Com.Elroria.Millennium.Protobuf.Player.Player;

namespace PELSALIA.Millennium{
	/// <summary>
	/// Carries the member who held leadership before the transfer. The alliance is optional, so
	/// handlers must allow Alliance to be null.
	/// </summary>
	public class ServerAllianceLeadershipTransferedEvent : GameEvent{
		public Alliance Alliance{ get; private set; }
		public AllianceMember OldLeader{ get; private set; }

		/// <summary>
		/// Omitting the second argument leaves Alliance null, not unchanged. Set overwrites both
		/// properties each time.
		/// </summary>
		public ServerAllianceLeadershipTransferedEvent Set(AllianceMember oldLeader, Alliance alliance = null){
			OldLeader = oldLeader;
			Alliance = alliance;
			return this;
		}
	}

	/// <summary>
	/// Has no payload, so a handler can only react to the fact that the event was sent.
	/// </summary>
	public class ServerAllianceLeftEvent : GameEvent{
	}

	/// <summary>
	/// Has the same shape as ServerAllianceUpdatedMemberKickedEvent below. The list holds the
	/// protobuf Player type, so kicked players arrive as players rather than as AllianceMember
	/// entries.
	/// </summary>
	public class ServerAllianceMemberKickedEvent : GameEvent{
		public List<Player> MemberKicked{ get; private set; }

		public ServerAllianceMemberKickedEvent Set(List<Player> memberKicked){
			MemberKicked = memberKicked;
			return this;
		}
	}

	public class ServerAllianceUpdatedMemberKickedEvent : GameEvent{
		public List<Player> MemberKicked{ get; private set; }

		public ServerAllianceUpdatedMemberKickedEvent Set(List<Player> memberKicked){
			MemberKicked = memberKicked;
			return this;
		}
	}

	/// <summary>
	/// Unlike most events here, its properties have public setters, so handlers can change them
	/// after Set.
	/// </summary>
	public class TransferAllianceLeaderEvent : GameEvent{
		public long NewAllianceLeaderId{ get; set; }
		public long AllianceId{ get; set; }

		/// <summary>
		/// Both arguments are long, so swapping them still compiles and silently targets the wrong
		/// ids. The alliance id comes first.
		/// </summary>
		public TransferAllianceLeaderEvent Set(long allianceId, long newAllianceLeaderId){
			AllianceId = allianceId;
			NewAllianceLeaderId = newAllianceLeaderId;
			return this;
		}
	}

	/// <summary>
	/// IncentivizedAllianceHelper sends this event once its display gate passes and its countdown
	/// starts.
	/// </summary>
	public class MetAllianceIncentivizedConditionEvent : GameEvent{
	}

	/// <summary>
	/// IncentivizedAllianceHelper sends this event after it has navigated to the incentivized
	/// alliance dialog.
	/// </summary>
	public class ShowedConditionalIncentivizedEvent : GameEvent{
	}

	public class AllianceCandidatesUpdatedEvent : GameEvent{
	}

	/// <summary>
	/// Reports the outcome of a join attempt. It can carry a failed result, so handlers should
	/// check JoiningSuccessful before treating AllianceId as joined.
	/// </summary>
	public class AllianceJoinedAttemptEvent : GameEvent{
		public bool JoiningSuccessful{ get; private set; }
		public long AllianceId{ get; private set; }

		public AllianceJoinedAttemptEvent Set(bool joiningSuccessful, long allianceId){
			JoiningSuccessful = joiningSuccessful;
			AllianceId = allianceId;

			return this;
		}
	}

	public class AllianceReceivedMembershipRequestEvent : GameEvent{
	}

	public class AllianceRecruitsUpdatedEvent : GameEvent{
	}

	/// <summary>
	/// Pairs one alliance id with a list of per-target parameter entries, so a single event can
	/// cover several alliances.
	/// </summary>
	public class BlockUnblockAllianceEvent : GameEvent{
		public long AllianceId{ get; private set; }
		public List<BlockUnblockAllianceParameters> TargetAlliances{ get; private set; }

		public BlockUnblockAllianceEvent Set(long allianceId, List<BlockUnblockAllianceParameters> targetAlliances){
			AllianceId = allianceId;
			TargetAlliances = targetAlliances;
			return this;
		}
	}

	/// <summary>
	/// Has the same shape as BlockUnblockAllianceEvent, but each entry describes a player instead
	/// of an alliance.
	/// </summary>
	public class BlockUnblockPlayersEvent : GameEvent{
		public long AllianceId{ get; private set; }
		public List<BlockUnblockPlayerParameters> TargetPlayers{ get; private set; }

		public BlockUnblockPlayersEvent Set(long allianceId, List<BlockUnblockPlayerParameters> targetPlayers){
			AllianceId = allianceId;
			TargetPlayers = targetPlayers;
			return this;
		}
	}

	public class BlockedAlliancesUpdatedEvent : GameEvent{
	}

	public class BlockedPlayersUpdatedEvent : GameEvent{
	}

	public class BlockedUnblockedAllianceEvent : GameEvent{
	}

	public class BlockedUnblockedPlayersEvent : GameEvent{
	}

	public class CancelAllianceSentInvitesEvent : GameEvent{
		public List<AllianceInvitation> InvitationParameters{ get; private set; }

		public CancelAllianceSentInvitesEvent Set(List<AllianceInvitation> invitationParameters){
			InvitationParameters = invitationParameters;
			return this;
		}
	}

	/// <summary>
	/// The decision is an AllianceApplicationDecision value rather than a bool, despite the
	/// property name.
	/// </summary>
	public class DecideAllianceCandidateApplicationEvent : GameEvent{
		public AllianceApplicationDecision ShouldAcceptApplication{ get; private set; }
		public long CandidateId{ get; private set; }
		public long AllianceId{ get; private set; }

		/// <summary>
		/// Takes the alliance id and then the candidate id. Both are long, so swapping them still
		/// compiles.
		/// </summary>
		public DecideAllianceCandidateApplicationEvent Set(long allianceId, long candidateId, AllianceApplicationDecision shouldAcceptApplication){
			AllianceId = allianceId;
			CandidateId = candidateId;
			ShouldAcceptApplication = shouldAcceptApplication;
			return this;
		}
	}

	public class FindPlayersToJoinAllianceEvent : GameEvent{
		public string PlayerNamePattern{ get; private set; }
		public long AllianceId{ get; private set; }

		/// <summary>
		/// If the pattern is omitted, it defaults to an empty string rather than null. A caller
		/// that passes null explicitly still stores null.
		/// </summary>
		public FindPlayersToJoinAllianceEvent Set(long allianceId, string playerNamePattern = ""){
			AllianceId = allianceId;
			PlayerNamePattern = playerNamePattern;
			return this;
		}
	}

	public class GetAllianceCandidatesForPlayerEvent : GameEvent{
		public string AllianceNamePattern{ get; set; }

		/// <summary>
		/// Applies the same defaulting as FindPlayersToJoinAllianceEvent, and its setter is public.
		/// </summary>
		public GetAllianceCandidatesForPlayerEvent Set(string allianceNamePattern = ""){
			AllianceNamePattern = allianceNamePattern;
			return this;
		}
	}

	/// <summary>
	/// Has a public setter, so the id can also be assigned without calling Set.
	/// </summary>
	public class GetBlockedAllianceQueryEvent : GameEvent{
		public long AllianceId{ get; set; }

		public GetBlockedAllianceQueryEvent Set(long allianceId){
			AllianceId = allianceId;
			return this;
		}
	}

	public class GetBlockedPlayersQueryEvent : GameEvent{
		public long AllianceId{ get; set; }

		public GetBlockedPlayersQueryEvent Set(long allianceId){
			AllianceId = allianceId;
			return this;
		}
	}

	public class JoinAllianceEvent : GameEvent{
		public long AllianceId{ get; set; }

		public JoinAllianceEvent Set(long allianceId){
			AllianceId = allianceId;
			return this;
		}
	}

	public class ReceivedAllianceInvitationEvent : GameEvent{
	}

	/// <summary>
	/// Carries the same invitation list type as SendAllianceInviteEvent, and likewise exposes a
	/// public setter.
	/// </summary>
	public class RemindAllianceCandidateEvent : GameEvent{

		public List<AllianceInvitation> InvitationParameters{ get; set; }

		public RemindAllianceCandidateEvent Set(List<AllianceInvitation> invitationParameters){
			InvitationParameters = invitationParameters;
			return this;
		}
	}

	/// <summary>
	/// Names one player by id. The plural variant below takes full Player messages instead.
	/// </summary>
	public class RemoveAllianceHelpOfPlayerIdEvent : GameEvent{
		public long PlayerId{ get; private set; }

		public RemoveAllianceHelpOfPlayerIdEvent Set(long playerId){
			PlayerId = playerId;
			return this;
		}
	}

	/// <summary>
	/// Carries kicked members as Player messages, so handlers must read the id from each entry.
	/// </summary>
	public class RemoveAllianceHelpOfPlayerIdsEvent : GameEvent{
		public List<Player> KickedMembers{ get; private set; }

		public RemoveAllianceHelpOfPlayerIdsEvent Set(List<Player> kickedMembers){
			KickedMembers = kickedMembers;
			return this;
		}
	}

	public class SendAllianceInviteEvent : GameEvent{

		public List<AllianceInvitation> InvitationParameters{ get; set; }

		public SendAllianceInviteEvent Set(List<AllianceInvitation> invitationParameters){
			InvitationParameters = invitationParameters;
			return this;
		}
	}

	/// <summary>
	/// Delivers one invitation together with the alliance name, so a handler does not need a
	/// separate lookup to display it.
	/// </summary>
	public class ServerAllianceInviteUpdatedEvent : GameEvent{
		public AllianceInvitation InvitationParameters{ get; private set; }
		public string AllianceName{ get; private set; }

		public ServerAllianceInviteUpdatedEvent Set(AllianceInvitation invitationParameters, string allianceName){
			InvitationParameters = invitationParameters;
			AllianceName = allianceName;
			return this;
		}
	}

	public class ServerAllianceMemberJoinedEvent : GameEvent{
		public AllianceMember MemberJoined{ get; private set; }

		public ServerAllianceMemberJoinedEvent Set(AllianceMember memberJoined){
			MemberJoined = memberJoined;
			return this;
		}
	}

	/// <summary>
	/// MemberLeaved holds a Player rather than an AllianceMember, unlike the joined and updated
	/// events.
	/// </summary>
	public class ServerAllianceMemberLeftEvent : GameEvent{
		public Player MemberLeaved{ get; private set; }

		public ServerAllianceMemberLeftEvent Set(Player memberLeaved){
			MemberLeaved = memberLeaved;
			return this;
		}
	}

	public class ServerAllianceMemberUpdatedEvent : GameEvent{
		public AllianceMember UpdatedMember{ get; private set; }

		public ServerAllianceMemberUpdatedEvent Set(AllianceMember updatedMember){
			UpdatedMember = updatedMember;
			return this;
		}
	}

	public class ServerAllianceReceivedMembershipRequestEvent : GameEvent{
		public AllianceInvitation InvitationParameters{ get; private set; }

		public ServerAllianceReceivedMembershipRequestEvent Set(AllianceInvitation invitationParameters){
			InvitationParameters = invitationParameters;
			return this;
		}
	}

	public class ServerBlockedUnblockAllianceEvent : GameEvent{
		public List<Alliance> BlockedAlliances{ get; private set; }

		public ServerBlockedUnblockAllianceEvent Set(List<Alliance> blockedAlliances){
			BlockedAlliances = blockedAlliances;
			return this;
		}
	}

	public class ServerBlockedUnblockPlayersEvent : GameEvent{
		/// <summary>
		/// The protected setter lets a derived event assign BlockedPlayers directly. All other
		/// assignments go through Set.
		/// </summary>
		public List<PlayerWithMight> BlockedPlayers{ get; protected set; }

		public ServerBlockedUnblockPlayersEvent Set(List<PlayerWithMight> blockedPlayers){
			BlockedPlayers = blockedPlayers;
			return this;
		}
	}

	public class ServerCanceledAllianceSentInvitesEvent : GameEvent{
		public List<long> CanceledPlayerIds{ get; private set; }

		public ServerCanceledAllianceSentInvitesEvent Set(List<long> canceledPlayerIds){
			CanceledPlayerIds = canceledPlayerIds;
			return this;
		}
	}

	public class ServerDecidedAllianceCandidateApplicationEvent : GameEvent{
		public List<long> RejectedPlayerIds{ get; private set; }
		public AllianceMember NewAllianceMember{ get; private set; }

		/// <summary>
		/// Takes the rejected ids first but assigns the new member first. The order has no effect
		/// because each value goes to its own property.
		/// </summary>
		public ServerDecidedAllianceCandidateApplicationEvent Set(List<long> rejectedPlayerIds, AllianceMember newAllianceMember){
			NewAllianceMember = newAllianceMember;
			RejectedPlayerIds = rejectedPlayerIds;
			return this;
		}
	}

	public class ServerFindPlayersToJoinAllianceEvent : GameEvent{
		public List<PlayerWithMight> Players{ get; private set; }
		public List<AlliancePlayerCandidate> Candidates{ get; private set; }

		public ServerFindPlayersToJoinAllianceEvent Set(List<PlayerWithMight> players, List<AlliancePlayerCandidate> candidates){
			Players = players;
			Candidates = candidates;
			return this;
		}
	}

	public class ServerGotAllianceCandidatesForPlayerEvent : GameEvent{
		public List<Alliance> AllianceCandidates{ get; private set; }
		public List<AllianceInvitation> AlliancesInvitation{ get; private set; }
		public List<AllianceInvitation> AlliancesApplication{ get; private set; }

		/// <summary>
		/// The last two parameters share the type List&lt;AllianceInvitation&gt;. Passing
		/// invitations and applications in swapped order compiles and fills the wrong properties.
		/// </summary>
		public ServerGotAllianceCandidatesForPlayerEvent Set(List<Alliance> allianceCandidates
			, List<AllianceInvitation> alliancesInvitation
			, List<AllianceInvitation> alliancesApplication){

			AllianceCandidates = allianceCandidates;
			AlliancesApplication = alliancesApplication;
			AlliancesInvitation = alliancesInvitation;

			return this;
		}
	}

	public class ServerRemindedAllianceCandidateEvent : GameEvent{
		public List<AlliancePlayerCandidate> PlayersWereReminded{ get; private set; }

		public ServerRemindedAllianceCandidateEvent Set(List<AlliancePlayerCandidate> playersWereReminded){
			PlayersWereReminded = playersWereReminded;
			return this;
		}
	}

	public class ServerUpdatedAlliancePlayerRecruitsEvent : GameEvent{
		public List<AlliancePlayerCandidate> UpdatedAlliancePlayerRecruits{ get; private set; }

		/// <summary>
		/// Stores the list under UpdatedAlliancePlayerRecruits even though the parameter is named
		/// for candidates.
		/// </summary>
		public ServerUpdatedAlliancePlayerRecruitsEvent Set(List<AlliancePlayerCandidate> updatedAlliancePlayerCandiadates){
			UpdatedAlliancePlayerRecruits = updatedAlliancePlayerCandiadates;
			return this;
		}
	}

	/// <summary>
	/// The option is an OpenRecruitmentOption value rather than a bool, despite the property name.
	/// </summary>
	public class SetAllianceOpenRecruitmentOptionEvent : GameEvent{
		public OpenRecruitmentOption AllowAutomaticRecruitment{ get; private set; }
		public long AllianceId{ get; private set; }

		public SetAllianceOpenRecruitmentOptionEvent Set(long allianceId, OpenRecruitmentOption allowAutomaticRecruitment){
			AllianceId = allianceId;
			AllowAutomaticRecruitment = allowAutomaticRecruitment;
			return this;
		}
	}
}
