namespace Com.Elroria.Millennium.Protobuf.Missions {
  /// <summary>
  /// Progress of a mission.
  /// </summary>
  public enum MissionState {
    Open = 0,
    Started = 1,
    Finished = 2,
    Collectable = 3,
    AVAILABLE = 4,
    ONGOING = 5,
    Racing = 6,
    Ready = 7
  }
}
