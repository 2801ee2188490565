namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Kind of report mail.
  /// </summary>
  public enum ReportType {
    Report = 0,
    Scouting = 1,
    PVE = 2,
    Occupation = 3,
    CraftingComplete = 4,
    BossReport = 5,
    SCOUTING = 6
  }
}
