namespace Com.Elroria.Millennium.Protobuf.Vault {
  /// <summary>
  /// The investment plans the vault offers.
  /// </summary>
  public enum InvestmentOption {
    OPTION_1 = 1,
    OPTION_2 = 2,
    OPTION_3 = 3
  }
}
