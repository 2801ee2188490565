namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Recruitment state told by a notice mail.
  /// </summary>
  public enum RecruitmentStatus {
    OPEN = 0,
    CLOSED = 1
  }
}
