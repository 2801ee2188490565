namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  /// <summary>
  /// Where a player stands with an alliance that may recruit them.
  /// </summary>
  public enum AlliancePlayerCandidateState {
    Undefined = 0,
    ReadyForInvite = 1,
    InvitationPending = 2,
    InvitedReminded = 3,
    InviteExpired = 4,
    ApplicationPending = 5,
    ApplicantApplied = 6,
    ALLIANCE_PLAYER_CANDIDATE_STATE_APPLIED = 7,
    ALLIANCE_PLAYER_CANDIDATE_STATE_INVITED = 8
  }
}
