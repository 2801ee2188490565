namespace Com.Elroria.Millennium.Protobuf.Vault {
  /// <summary>
  /// The investment plans the vault offers.
  /// </summary>
  public enum InvestmentOption {
    OPTION_1 = 0,
    OPTION_2 = 1,
    OPTION_3 = 2
  }
}
