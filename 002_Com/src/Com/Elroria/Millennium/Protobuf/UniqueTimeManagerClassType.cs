namespace Com.Elroria.Millennium.Protobuf {
  /// <summary>
  /// Kinds of delayed server task that ExecuteDelayedRunnableCheatRequest can run at once.
  /// </summary>
  public enum UniqueTimeManagerClassType {
    TeleportRequest = 0
  }
}
