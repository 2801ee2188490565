namespace Com.Elroria.Millennium.Protobuf.Base {
  /// <summary>
  /// State of a base teleport.
  /// </summary>
  public enum TeleportStatus {
    TeleportStarted = 0,
    TeleportArrived = 1,
    Finished = 2
  }
}
