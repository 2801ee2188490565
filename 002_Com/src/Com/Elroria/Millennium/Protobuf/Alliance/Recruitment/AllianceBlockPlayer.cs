namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  /// <summary>
  /// Whether a player is to be blocked or unblocked.
  /// </summary>
  public enum AllianceBlockPlayer {
    TargetShouldBeBlocked = 0,
    TargetShouldBeUnBlocked = 1
  }
}
