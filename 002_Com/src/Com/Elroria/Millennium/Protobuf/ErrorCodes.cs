/*
 * Numbers the reasons a request can be refused. ErrorMessage carries one as its Code, sent on the
 * wire as the member's integer value.
 */
namespace Com.Elroria.Millennium.Protobuf {
  /// <summary>
  /// Error codes of ErrorMessage.Code.
  /// </summary>
  public enum ErrorCodes {
    /// <summary>
    /// A parsed ErrorMessage without field 1 keeps this default.
    /// </summary>
    UNKNOWN = 0,
    PlayerProfileAccountNotFound = 1,
    PEACE_SHIELD_ACTIVE = 2,
    JoinAllianceInvalidName = 3,
    NotEnoughResources = 4,
    NotEnoughHardCurrency = 5,
    QueueFull = 6,
    RequirementsNotMet = 7,
    WrongPassword = 8,
    NameTaken = 9,
    EmptyName = 10,
    AllianceLeaderCannotLeave = 11,
    NothingToReveal = 12,
    SessionExpired = 13,
    StatusTooLong = 14,
    EmailTaken = 15
  }
}
