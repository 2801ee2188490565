namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Mail folder.
  /// </summary>
  public enum Category {
    Inbox = 0,
    Report = 1,
    Battle = 2,
    Alliance = 3,
    System = 4,
    Saved = 5,
    Notices = 6,
    Newmessages = 7,
    Battlereports = 8,
    NORMAL_BATTLE = 9,
    SNEWS = 10
  }
}
