namespace Com.Elroria.Millennium.Protobuf.Mail {
  /// <summary>
  /// What a battle or march was about.
  /// </summary>
  public enum ScenarioType {
    PLAYER_BASE_ATTACK = 0,
    MERC_BASE_ATTACK = 1,
    MERC_BASE_SPY_ATTACK = 2,
    MERC_BASE_TPL = 3,
    Supply = 4
  }
}
