namespace Com.Elroria.Millennium.Protobuf.Alliance {
  /// <summary>
  /// Whether an alliance takes any player that applies. The client names the two states several
  /// ways (the recruitment screen reads 0 as open; the join list's "join" is open to anyone, its
  /// "apply" restricted): one number each. OpenNone: an update that leaves the option as it was.
  /// </summary>
  public enum OpenRecruitmentOption {
    ON = 0,
    OFF = 1,
    On = ON,
    Off = OFF,
    Open = ON,
    Closed = OFF,
    OpenNone = 2,
    IsrecruitingOpentoanyone = ON,
    RestrictedInvite = OFF
  }
}
