namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Kind of notice mail.
  /// </summary>
  public enum NoticeType {
    ALLIANCE_NOTICE = 0,
    ALLIANCE_RECRUITMENT = 1
  }
}
