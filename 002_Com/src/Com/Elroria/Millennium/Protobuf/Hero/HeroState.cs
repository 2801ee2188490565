namespace Com.Elroria.Millennium.Protobuf.Hero {
  /// <summary>
  /// Whether the hero was customized yet.
  /// </summary>
  public enum HeroState {
    INITIAL = 0,
    CUSTOMIZED = 1
  }
}
