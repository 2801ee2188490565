/*
 * Names why a march update was sent, one name per number from 0 to 17; a number outside that range
 * read from the wire still casts into this type unchanged.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches {
  /// <summary>
  /// Why the server sent a march update.
  /// </summary>
  public enum MarchUpdateReason {
    Unknown = 0,
    Created = 1,
    MarchSentByPlayer = 2,
    Arrived = 3,
    Returning = 4,
    Recalled = 5,
    Bounced = 6,
    MarchSpedUp = 7,
    MarchSpeedupComplete = 8,
    MarchUpdated = 9,
    InstantReturn = 10,
    Deleted = 11,
    TutorialIntro = 12,
    MurUnknown = 13,
    MurOutbound = 14,
    MARCH_UPDATE_REASON_RECALL_CLIENT = 15,
    ReasonRallyAttack = 16,
    ReasonRecall = 17
  }
}
