namespace Com.Elroria.Millennium.Protobuf.Hero {
  /// <summary>
  /// Whether an item is put on or taken off.
  /// </summary>
  public enum HeroEquipType {
    Equip = 0,
    Unequip = 1
  }
}
