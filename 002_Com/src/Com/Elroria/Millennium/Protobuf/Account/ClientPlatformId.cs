namespace Com.Elroria.Millennium.Protobuf.Account {
  /// <summary>
  /// Platform the client runs on, sent at login and registration.
  /// </summary>
  public enum ClientPlatformId {
    MILM_CLIENT_PLATFORMID_EDITOR = 0,
    MILM_CLIENT_PLATFORMID_ANDROID = 1,
    MILM_CLIENT_PLATFORMID_IOS = 2,
    MILM_CLIENT_PLATFORMID_WINDOWS = 3,
    MILM_CLIENT_PLATFORMID_MACOS = 4,
    WEB = 5
  }
}
