namespace Com.Elroria.Millennium.Protobuf.Military {
  /// <summary>
  /// Side a player fought on in a battle.
  /// </summary>
  public enum ParticipantType {
    ATTACKER = 0,
    DEFENDER = 1,
    PT_AGGRESSOR = 2,
    ParticipantType_1_Attacker = 3,
    ParticipantType_2_SupportAttacker = 4,
    ParticipantType_3_Defender = 5,
    ParticipantType_4_SupportDefender = 6
  }
}
