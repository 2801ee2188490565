namespace Com.Elroria.Millennium.Protobuf.Account {
  /// <summary>
  /// Kind of client sent at login.
  /// </summary>
  public enum ClientType {
    UNKNOWN_CLIENT = 0
  }
}
