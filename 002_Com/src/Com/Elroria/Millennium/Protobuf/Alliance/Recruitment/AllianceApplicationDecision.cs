namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  /// <summary>
  /// Answer to an application to join an alliance.
  /// </summary>
  public enum AllianceApplicationDecision {
    Decline = 0,
    Accept = 1,
    Withdraw = 2
  }
}
