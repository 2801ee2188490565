namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  /// <summary>
  /// Whether an alliance is to be blocked or unblocked.
  /// </summary>
  public enum AllianceBlockAlliance {
    Block = 0,
    Unblock = 1
  }
}
