namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  /// <summary>
  /// State of a base on the map.
  /// </summary>
  public enum BaseState {
    REGULAR = 0,
    Active = 1,
    Occupied = 2,
    Overtime = 3,
    BsDamaged = 4,
    BsDestroyed = 5
  }
}
