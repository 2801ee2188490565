namespace Com.Elroria.Millennium.Protobuf.Marches {
  /// <summary>
  /// Why a march left the map.
  /// </summary>
  public enum MarchRemovalReason {
    REMOVE_UNKNOWN = 0,
    ReturnedHome = 1,
    NoUnitsLeft = 2,
    MarchTravelDurationExceeded = 3,
    TargetPlayerNoTerritory = 4,
    Completed = 5,
    Defeated = 6,
    Destroyed = 7,
    Killed = 8
  }
}
