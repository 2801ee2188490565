/*
 * Kinds of mission list as integers. The upper-case and alternate names are aliases that share the
 * values of Daily and Alliance.
 */
namespace Com.Elroria.Millennium.Protobuf.Missions {
  /// <summary>
  /// Kind of mission list.
  /// </summary>
  public enum MissionType {
    None = 0,
    Daily = 1,
    Alliance = 2,
    Premium = 3,
    All = 4,
    Total = 5,
    Unknown = 6,
    DAILY_MISSION = Daily,
    ALLIANCE_MISSION = Alliance,
    DailyMission = Daily,
    ALLIANCEMISSION = Alliance
  }
}
