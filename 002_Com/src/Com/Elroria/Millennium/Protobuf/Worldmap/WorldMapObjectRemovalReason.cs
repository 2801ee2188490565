namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  /// <summary>
  /// Why an object left the map.
  /// </summary>
  public enum WorldMapObjectRemovalReason {
    REMOVAL_UNKNOWN = 0,
    REMOVAL_DESTROYED = 1,
    REMOVAL_DESPAWNED = 2,
    REMOVAL_MOVED = 3
  }
}
