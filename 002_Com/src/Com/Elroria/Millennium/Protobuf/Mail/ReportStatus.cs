namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Outcome told by a report.
  /// </summary>
  public enum ReportStatus {
    COMPLETE_VICTORY = 0,
    LST_LOST = 1,
    Status_03_Completed = 2
  }
}
