namespace Com.Elroria.Millennium.Protobuf.Player {
  /// <summary>
  /// Which part of the inventory a query or cheat is about.
  /// </summary>
  public enum InventoryType {
    NONE = 0,
    CONSUMABLE = 1,
    MATERIAL = 2,
    EQUIPMENT = 3,
    CRAFTING_MATERIALS = 4,
    All = 5,
    Consumables = 6,
    Craftingmaterial = 7,
    Equipment = 8,
    InventoryConsumable = 9,
    ItMaterial = 10,
    Materials = 11,
    _CONSUMABLE = 12
  }
}
