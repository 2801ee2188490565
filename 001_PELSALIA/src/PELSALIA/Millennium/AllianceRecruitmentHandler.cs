/*
 * Keeps the client's alliance recruitment state: recruit records keyed by player id, received
 * invitations, sent applications, and blocked alliances and players. Server events registered in
 * AddListeners either rebuild or patch these lists, then broadcast events such as
 * AllianceRecruitsUpdatedEvent so views can refresh. Query methods read the same lists to decide
 * whether a player can be invited or recruited, to count pending applicants and to list recruits
 * that can be blocked. SetGameConfig must run before ClearData or any handler, because it creates
 * the lists they dereference.
 */
namespace PELSALIA.Millennium {
  using System.Collections.Generic;

  using Com.Elroria.Millennium.Protobuf.Alliance;
  using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
  using Com.Elroria.Millennium.Protobuf.Player;

  using ElroRia.Millenium;
  using ElroRia.Millenium.Alliance;
  using ElroRia.Millenium.Alliance.Widgets;
  using ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen;
  using ElroRia.Millenium.Balancing;
  using ElroRia.Millenium.Notifications;
  using ElroRia.Millenium.PlayerProfile;
  using ElroRia.Millenium.WorldMap;
  using ElroRia.Millenium.WorldMap.Events;
  using ElroRia.Moonshots.Shared;
  using ElroRia.Moonshots.Millenium.Notifications;
  using AllianceInvitesTab = ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab;

  // ReSharper disable InconsistentNaming
  public class AllianceRecruitmentHandler : AllianceHandler {
    public List<AllianceInvitation> AllianceReceivedInvitationsList { get; private set; }
    public List<AllianceInvitation> AllianceSentApplicationsList { get; private set; }
    public List<Alliance> BlockedAlliances { get; private set; }
    public List<PlayerWithMight> BlockedPlayers { get; private set; }
    /// <summary>
    /// Each record is found by Player.Player.Id, and lookups return the first match, so the code
    /// treats each id as appearing at most once.
    /// </summary>
    public List<AllianceRecruitVO> AllianceRecruits;
    // ReSharper enable InconsistentNaming

    #region Overrides of Handler

    public override void SetGameConfig( GameConfigScriptable config ) {
      base.SetGameConfig( config );

      // Before this call the lists are null, so ClearData or any server handler would throw a
      // NullReferenceException.
      AllianceRecruits = new List<AllianceRecruitVO>();
      AllianceReceivedInvitationsList = new List<AllianceInvitation>();
      AllianceSentApplicationsList = new List<AllianceInvitation>();
      BlockedAlliances = new List<Alliance>();
      BlockedPlayers = new List<PlayerWithMight>();
    }

    /// <summary>
    /// Empties the lists in place, so references already handed out (for example by
    /// GetInvitesCategoryListByType) also become empty.
    /// </summary>
    public override void ClearData() {
      AllianceRecruits.Clear();
      AllianceReceivedInvitationsList.Clear();
      AllianceSentApplicationsList.Clear();
      BlockedAlliances.Clear();
      BlockedPlayers.Clear();
    }

    public override void AddListeners() {
      base.AddListeners();

      // Every listener added here has a matching RemoveListener below; keep the two methods paired
      // when adding or removing a handler.
      EventsManager.AddListener<ServerBlockedUnblockAllianceEvent>( OnServerBlockedUnblockAllianceEvent );
      EventsManager.AddListener<ServerBlockedUnblockPlayersEvent>( OnServerBlockedUnblockPlayersEvent );
      EventsManager.AddListener<ServerDecidedAllianceCandidateApplicationEvent>( OnServerDecidedAllianceCandidateApplicationEvent );
      EventsManager.AddListener<ServerCanceledAllianceSentInvitesEvent>( OnServerCanceledAllianceSentInvitesEvent );
      EventsManager.AddListener<ServerFindPlayersToJoinAllianceEvent>( OnServerFindPlayersToJoinAllianceEvent );
      EventsManager.AddListener<ServerUpdatedAlliancePlayerRecruitsEvent>( OnServerUpdatedAlliancePlayerRecruitsEvent );
      EventsManager.AddListener<ServerGotAllianceCandidatesForPlayerEvent>( OnServerGotAllianceCandidatesForPlayerEvent );
      EventsManager.AddListener<ServerAllianceInviteUpdatedEvent>( OnServerAllianceInviteUpdatedEvent );
      EventsManager.AddListener<ServerAllianceReceivedMembershipRequestEvent>( OnServerAllianceMembershipRequestEvent );
      EventsManager.AddListener<ServerRemindedAllianceCandidateEvent>( OnServerRemindedAllianceCandidateEvent );
    }
    public override void RemoveListeners() {
      base.RemoveListeners();

      EventsManager.RemoveListener<ServerBlockedUnblockAllianceEvent>( OnServerBlockedUnblockAllianceEvent );
      EventsManager.RemoveListener<ServerBlockedUnblockPlayersEvent>( OnServerBlockedUnblockPlayersEvent );
      EventsManager.RemoveListener<ServerDecidedAllianceCandidateApplicationEvent>( OnServerDecidedAllianceCandidateApplicationEvent );
      EventsManager.RemoveListener<ServerCanceledAllianceSentInvitesEvent>( OnServerCanceledAllianceSentInvitesEvent );
      EventsManager.RemoveListener<ServerFindPlayersToJoinAllianceEvent>( OnServerFindPlayersToJoinAllianceEvent );
      EventsManager.RemoveListener<ServerUpdatedAlliancePlayerRecruitsEvent>( OnServerUpdatedAlliancePlayerRecruitsEvent );
      EventsManager.RemoveListener<ServerGotAllianceCandidatesForPlayerEvent>( OnServerGotAllianceCandidatesForPlayerEvent );
      EventsManager.RemoveListener<ServerAllianceInviteUpdatedEvent>( OnServerAllianceInviteUpdatedEvent );
      EventsManager.RemoveListener<ServerAllianceReceivedMembershipRequestEvent>( OnServerAllianceMembershipRequestEvent );
      EventsManager.RemoveListener<ServerRemindedAllianceCandidateEvent>( OnServerRemindedAllianceCandidateEvent );
    }

    #endregion Overrides of Handler

    /// <summary>
    /// Rebuilds the recruit list from scratch: one record per returned player, with its state
    /// copied from a candidate that has the same id. The inner loop does not break, so if two
    /// candidates share an id the last one wins. Players with no match keep whatever state Set
    /// gives them. For example, Players with ids [5, 9] and Candidates [{9, X}] produce recruit 5
    /// with the default state and recruit 9 with state X.
    /// </summary>
    private void OnServerFindPlayersToJoinAllianceEvent( ServerFindPlayersToJoinAllianceEvent eventData ) {
      AllianceRecruits.Clear();

      for ( var i = 0; i < eventData.Players.Count; i++ ) {
        AllianceRecruitVO recruit = new AllianceRecruitVO().Set( eventData.Players[i], eventData.Players[i].Might, eventData.Players[i].Player.Icon );

        for ( var j = 0; j < eventData.Candidates.Count; j++ ) {
          if ( eventData.Players[i].Player.Id == eventData.Candidates[j].PlayerId ) {
            recruit.AlliancePlayerCandidateState = eventData.Candidates[j].CandidateAction;
          }
        }

        AllianceRecruits.Add( recruit );
      }

      EventsManager.SendEvent( new AllianceRecruitsUpdatedEvent() );
    }

    /// <summary>
    /// Patches the list instead of rebuilding it. Known recruits get only the new state, and their
    /// might stays unchanged. Unknown ids are appended as minimal records holding just id, state
    /// and might, so their name and icon stay empty until a full rebuild.
    /// </summary>
    private void OnServerUpdatedAlliancePlayerRecruitsEvent( ServerUpdatedAlliancePlayerRecruitsEvent eventData ) {
      for ( var i = 0; i < eventData.UpdatedAlliancePlayerRecruits.Count; i++ ) {
        AllianceRecruitVO recruit = FindRecruit( eventData.UpdatedAlliancePlayerRecruits[i].PlayerId );

        if ( recruit != null ) {
          recruit.AlliancePlayerCandidateState = eventData.UpdatedAlliancePlayerRecruits[i].CandidateAction;
        }
        else {
          AllianceRecruits.Add( new AllianceRecruitVO {
            Player = new PlayerWithMight {
              Player = new Player {
                Id = eventData.UpdatedAlliancePlayerRecruits[i].PlayerId
              }
            },
            AlliancePlayerCandidateState = eventData.UpdatedAlliancePlayerRecruits[i].CandidateAction,
            Might = eventData.UpdatedAlliancePlayerRecruits[i].Might
          } );
        }
      }

      EventsManager.SendEvent( new AllianceRecruitsUpdatedEvent() );
    }

    private void OnServerBlockedUnblockAllianceEvent( ServerBlockedUnblockAllianceEvent eventData ) {
      // Clearing the old list before swapping in the server's list leaves anyone still holding the
      // old reference with an empty list. The event goes out with a null payload.
      BlockedAlliances.Clear();
      BlockedAlliances = eventData.BlockedAlliances;

      EventsManager.SendEvent<BlockedUnblockedAllianceEvent>( null );
    }

    private void OnServerBlockedUnblockPlayersEvent( ServerBlockedUnblockPlayersEvent eventData ) {
      BlockedPlayers.Clear();
      // Same swap as for blocked alliances: the old list is emptied, then the server's list
      // becomes the live one.
      BlockedPlayers = eventData.BlockedPlayers;

      EventsManager.SendEvent<BlockedUnblockedPlayersEvent>( null );
    }

    /// <summary>
    /// Cancelled invites drop the recruit record entirely; ids that are not in the list are ignored
    /// by RemoveRecruitById.
    /// </summary>
    private void OnServerCanceledAllianceSentInvitesEvent( ServerCanceledAllianceSentInvitesEvent eventData ) {
      for ( var i = 0; i < eventData.CanceledPlayerIds.Count; i++ ) {
        RemoveRecruitById( eventData.CanceledPlayerIds[i] );
      }

      EventsManager.SendEvent( new AllianceRecruitsUpdatedEvent() );
    }

    /// <summary>
    /// Rejected applicants and the newly accepted member both leave the recruit list, because
    /// neither is still a candidate.
    /// </summary>
    private void OnServerDecidedAllianceCandidateApplicationEvent( ServerDecidedAllianceCandidateApplicationEvent eventData ) {
      if ( eventData.RejectedPlayerIds.Count > 0 ) {
        for ( var i = 0; i < eventData.RejectedPlayerIds.Count; i++ ) {
          RemoveRecruitById( eventData.RejectedPlayerIds[i] );
        }
      }

      if ( eventData.NewAllianceMember != null ) {
        RemoveRecruitById( eventData.NewAllianceMember.Player.Id );
      }

      EventsManager.SendEvent<AllianceRecruitsUpdatedEvent>( null );
    }

    private void OnServerGotAllianceCandidatesForPlayerEvent( ServerGotAllianceCandidatesForPlayerEvent eventData ) {
      // Candidates go to AllianceSystem, while applications and invitations replace the local
      // lists by reference. Later AddAllianceApplication calls therefore add to the list that came
      // with this event.
      AllianceSystem.UpdateAllianceCandidates( eventData.AllianceCandidates );

      UpdateAllianceApplications( eventData.AlliancesApplication );
      UpdateAllianceInvitations( eventData.AlliancesInvitation );

      EventsManager.SendEvent<AllianceCandidatesUpdatedEvent>( null );
    }

    private void UpdateAllianceApplications( List<AllianceInvitation> listAlliancesApplication ) {
      AllianceSentApplicationsList = listAlliancesApplication;
    }

    /// <summary>
    /// Adds a local placeholder that holds only the alliance id and PlayerId 0. It disappears the
    /// next time the server sends candidates, because that replaces the whole list.
    /// </summary>
    public void AddAllianceApplication( Alliance alliance ) {
      AllianceSentApplicationsList.Add( new AllianceInvitation {
        AllianceId = alliance.AllianceId,
        PlayerId = 0
      } );
    }

    private void UpdateAllianceInvitations( List<AllianceInvitation> listAlliancesInvitation ) {
      AllianceReceivedInvitationsList = listAlliancesInvitation;
    }

    /// <summary>
    /// Invitations are deduplicated by alliance id. A repeat from an alliance already listed is
    /// neither added nor reported through AllianceRecruitsUpdatedEvent, but
    /// ReceivedAllianceInvitationEvent and the notification still fire on every call.
    /// </summary>
    private void OnServerAllianceInviteUpdatedEvent( ServerAllianceInviteUpdatedEvent eventData ) {

      var invite = AllianceReceivedInvitationsList.Find( ( AllianceInvitation invite2 ) => {
        return invite2.AllianceId == eventData.InvitationParameters.AllianceId;
      } );

      if ( invite == null ) {
        AllianceReceivedInvitationsList.Add( eventData.InvitationParameters );
        EventsManager.SendEvent<AllianceRecruitsUpdatedEvent>( null );
      }

      EventsManager.SendEvent<ReceivedAllianceInvitationEvent>( null );
      EventsManager.SendEvent( new NotificationEvent( AllianceSystem.NotificationAllianceInvitationReceived.Id, eventData.AllianceName ) );
    }

    private void OnServerAllianceMembershipRequestEvent( ServerAllianceReceivedMembershipRequestEvent eventData ) {
      // A request from an unknown player adds an ApplicantApplied record and raises
      // AllianceReceivedMembershipRequestEvent. A known recruit keeps its current state, yet the
      // notification is sent either way with no arguments.
      AllianceRecruitVO recruit = FindRecruit( eventData.InvitationParameters.PlayerId );

      if ( recruit == null ) {
        AllianceRecruits.Add( new AllianceRecruitVO {
          AlliancePlayerCandidateState = AlliancePlayerCandidateState.ApplicantApplied,
          Player = new PlayerWithMight {
            Player = new Player {
              Id = eventData.InvitationParameters.PlayerId
            }
          }
        } );

        EventsManager.SendEvent( new AllianceReceivedMembershipRequestEvent() );
      }

      EventsManager.SendEvent( new NotificationEvent( AllianceSystem.NotificationAllianceMembershipRequest.Id, new object[0] ) );
    }

    /// <summary>
    /// Only recruits already in the list move to InvitedReminded; reminded ids with no record are
    /// skipped, and the update event is still sent.
    /// </summary>
    private void OnServerRemindedAllianceCandidateEvent( ServerRemindedAllianceCandidateEvent eventData ) {
      for ( var i = 0; i < eventData.PlayersWereReminded.Count; i++ ) {
        AllianceRecruitVO recruit = FindRecruit( eventData.PlayersWereReminded[i].PlayerId );

        if ( recruit != null ) {
          recruit.AlliancePlayerCandidateState = AlliancePlayerCandidateState.InvitedReminded;
        }
      }

      EventsManager.SendEvent( new AllianceRecruitsUpdatedEvent() );
    }

    /// <summary>
    /// Linear search that returns the first record whose nested player id matches, or null.
    /// </summary>
    private AllianceRecruitVO FindRecruit( long playerId ) {
      for ( var i = 0; i < AllianceRecruits.Count; i++ ) {
        if ( AllianceRecruits[i].Player.Player.Id == playerId ) {
          return AllianceRecruits[i];
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the live lists rather than copies. Any other category type yields null, which
    /// callers must handle.
    /// </summary>
    public List<AllianceInvitation> GetInvitesCategoryListByType( AllianceInvitesTab.BaseAllianceInvitesCategoryType categoryType ) {
      if ( categoryType == AllianceInvitesTab.BaseAllianceInvitesCategoryType.ReceivedInvitations ) {
        return AllianceReceivedInvitationsList;
      }

      if ( categoryType == AllianceInvitesTab.BaseAllianceInvitesCategoryType.SentApplications ) {
        return AllianceSentApplicationsList;
      }

      return null;
    }

    /// <summary>
    /// Collects recruits the local player may block. It skips recruits already in BlockedPlayers,
    /// the local player's own id from AccountSystem, and members of the player's alliance. Each
    /// entry is an AllianceRecruitEntryParameters set to the BlockPlayer state.
    /// </summary>
    public List<object> GetAllianceBlockablePlayerList() {
      var returnList = new List<object>();
      long playerId = Systems.Get<AccountSystem>().PlayerId;

      for ( var i = 0; i < AllianceRecruits.Count; i++ ) {
        PlayerWithMight alreadyBlockedPlayer = FindPlayer( BlockedPlayers, AllianceRecruits[i].Player.Player.Id );

        if ( alreadyBlockedPlayer == null && AllianceRecruits[i].Player.Player.Id != playerId ) {
          bool isPlayerInMyAlliance = AllianceSystem.AllianceMemberHandler.IsAllianceMember( AllianceRecruits[i].Player.Player.Id );

          if ( !isPlayerInMyAlliance ) {
            returnList.Add( new AllianceRecruitEntryParameters( AllianceRecruits[i].Player.Player.Name, AllianceRecruits[i].Player.Player.Id, AllianceManageCandidateState.BlockPlayer, ( int )AllianceRecruits[i].Might, AllianceRecruits[i].VisualWodId ) );
          }
        }
      }

      return returnList;
    }

    /// <summary>
    /// Static linear search over any player list by nested id; it returns null when nothing matches
    /// or the list is empty.
    /// </summary>
    private static PlayerWithMight FindPlayer( List<PlayerWithMight> players, long playerId ) {
      for ( var i = 0; i < players.Count; i++ ) {
        if ( players[i].Player.Id == playerId ) {
          return players[i];
        }
      }

      return null;
    }

    public Alliance GetBlockedAllianceById( long allianceId ) {
      for ( var i = 0; i < BlockedAlliances.Count; i++ ) {
        if ( BlockedAlliances[i].AllianceId == allianceId ) {
          return BlockedAlliances[i];
        }
      }

      return null;
    }

    /// <summary>
    /// Falls back to an empty string when the profile system has no sprite for the icon id, so
    /// callers always receive a non-null value.
    /// </summary>
    public string GetMemberIconId( int visualWodId ) {
      var playerProfileSystem = Systems.Get<PlayerProfileSystem>();

      string spriteId = playerProfileSystem.GetSpriteIdByIconId( visualWodId );

      if ( spriteId != null ) {
        return spriteId;
      }

      return string.Empty;

    }

    /// <summary>
    /// Counts only records in the ApplicantApplied state; records in an invited or reminded state
    /// are not included.
    /// </summary>
    public int GetAppliedRecruitsCount() {
      var appliedRecruitsCount = 0;

      for ( int i = 0; i < AllianceRecruits.Count; i++ ) {
        if ( AllianceRecruits[i].AlliancePlayerCandidateState == AlliancePlayerCandidateState.ApplicantApplied ) {
          appliedRecruitsCount++;
        }
      }

      return appliedRecruitsCount;
    }

    /// <summary>
    /// An invite requires the local player to belong to an alliance, the rights to manage invites,
    /// and the target not being blocked. A known recruit must also be in the Undefined state, so
    /// players already invited, applied or reminded are refused. For example, a recruit in
    /// InvitedReminded returns false even when the player has full rights.
    /// </summary>
    public bool CanBeInvited( long playerId ) {
      if ( AllianceSystem.PlayerAlliance == null ) {
        return false;
      }

      bool isBlocked = FindPlayer( BlockedPlayers, playerId ) != null;

      bool hasRights = AllianceSystem.AllianceRightsRankHandler.CanManageAllianceInvites();

      var recruit = GetAllianceRecruitById( playerId );

      if ( recruit != null ) {
        return recruit.AlliancePlayerCandidateState == AlliancePlayerCandidateState.Undefined && !isBlocked && hasRights;
      }

      return !isBlocked && hasRights;
    }

    /// <summary>
    /// Thin public wrapper over FindRecruit; it returns null when the id is not in the recruit
    /// list.
    /// </summary>
    public AllianceRecruitVO GetAllianceRecruitById( long playerId ) {
      return FindRecruit( playerId );
    }

    /// <summary>
    /// An id of zero or less returns false. With world-map tracker info, a recruit needs allianceId
    /// &lt;= 0, CanBeInvited and the player's CanBeRecruitedByPlayer flag, while a non-recruit
    /// needs only the flag. Without info, a non-recruit triggers a WorldMapPlayerInfoQueryEvent and
    /// gets false for now, so callers must ask again once the info arrives. A recruit without info
    /// is judged on allianceId and CanBeInvited alone.
    /// </summary>
    public bool GetCanBeRecruited( long playerId, long allianceId ) {
      if ( playerId > 0 ) {
        var playerInfo = Systems.Get<TrackerSystem>().Get<WorldMapPlayerInfo>( playerId );

        bool isRecruit = GetAllianceRecruitById( playerId ) != null;

        if ( playerInfo != null ) {
          bool canBeRecruitedByPlayer = playerInfo.CanBeRecruitedByPlayer;

          if ( isRecruit ) {
            return allianceId <= 0 && CanBeInvited( playerId ) && canBeRecruitedByPlayer;
          }
          else {
            return canBeRecruitedByPlayer;
          }
        }
        else if ( !isRecruit ) {
          EventsManager.SendEvent( new WorldMapPlayerInfoQueryEvent().Set( playerId ) );
        }
        else {
          return allianceId <= 0 && CanBeInvited( playerId );
        }
      }

      return false;
    }

    /// <summary>
    /// Does nothing when the id is not in the list, so callers can pass ids that may already be
    /// gone.
    /// </summary>
    public void RemoveRecruitById( long playerId ) {
      var recruit = FindRecruit( playerId );
      if ( recruit != null ) {
        AllianceRecruits.Remove( recruit );
      }
    }
  }
  // ReSharper restore InconsistentNaming
}
