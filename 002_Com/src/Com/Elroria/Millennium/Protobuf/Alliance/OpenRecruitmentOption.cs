namespace Com.Elroria.Millennium.Protobuf.Alliance {
  /// <summary>
  /// Whether an alliance takes any player that applies.
  /// </summary>
  public enum OpenRecruitmentOption {
    ON = 0,
    OFF = 1,
    On = 2,
    Off = 3,
    Open = 4,
    Closed = 5,
    OpenNone = 6,
    IsrecruitingOpentoanyone = 7,
    RestrictedInvite = 8
  }
}
