namespace Com.Elroria.Millennium.Protobuf.Military {
  /// <summary>
  /// Side a player fought on in a battle. The reports name the two main sides both ways
  /// (ATTACKER/ParticipantType_1_Attacker, DEFENDER/ParticipantType_3_Defender): one number each.
  /// </summary>
  public enum ParticipantType {
    ATTACKER = 0,
    DEFENDER = 1,
    PT_AGGRESSOR = 2,
    ParticipantType_1_Attacker = ATTACKER,
    ParticipantType_2_SupportAttacker = 4,
    ParticipantType_3_Defender = DEFENDER,
    ParticipantType_4_SupportDefender = 6
  }
}
