/*
 * Gives each stage of a march its own number, while several stages share the number of Outbound,
 * Gathering or Stationed under a second name.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  /// <summary>
  /// Where a march is in its course.
  /// </summary>
  public enum MarchStatus {
    MarchStatusCreated = 0,
    Outbound = 1,
    /// <summary>
    /// This name and InTransport, MIS, MarchStatusOutbound and Travelling all equal Outbound (1),
    /// so a switch can't list two of them as separate cases.
    /// </summary>
    GoingToDestination = Outbound,
    ArrivedInArea = 3,
    Gathering = 4,
    Stationed = 5,
    InDefenseLocation = 6,
    InEmcampment = 7,
    ReturningToOrigin = 8,
    ReturningHome = 9,
    SettingUp = 10,
    Active = 11,
    Arrived = 12,
    InTransport = Outbound,
    MARCH_STATUS_IMPLANTED = 14,
    MIS = Outbound,
    MarchCollecting = Gathering,
    MarchStatusMiningStation = Gathering,
    MarchStatusOutbound = Outbound,
    MarchStatusStationed = Stationed,
    OnTheWayHome = 20,
    ReturnInOwnTerritory = 21,
    StationedTarget = 22,
    Travelling = Outbound
  }
}
