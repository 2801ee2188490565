namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Mail folder. The reports' folder has four names in the client (Report, Battle: the mail
  /// screen's first tab, Battlereports: its badge, NORMAL_BATTLE: the battle notice's lookup): one
  /// number.
  /// </summary>
  public enum Category {
    Inbox = 0,
    Report = 1,
    Battle = Report,
    Alliance = 3,
    System = 4,
    Saved = 5,
    Notices = 6,
    Newmessages = 7,
    Battlereports = Report,
    NORMAL_BATTLE = Report,
    SNEWS = 10
  }
}
