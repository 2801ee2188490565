namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// Kind of report mail. Scouting and SCOUTING are the client's two names for the scouting
  /// report; PVP is the battle against a player's base (the reports' default branch).
  /// </summary>
  public enum ReportType {
    Report = 0,
    Scouting = 1,
    PVE = 2,
    Occupation = 3,
    CraftingComplete = 4,
    BossReport = 5,
    SCOUTING = Scouting,
    PVP = 6
  }
}
