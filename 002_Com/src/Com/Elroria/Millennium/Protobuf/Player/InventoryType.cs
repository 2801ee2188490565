namespace Com.Elroria.Millennium.Protobuf.Player {
  /// <summary>
  /// Which part of the inventory a query or cheat is about. The callers name each part in
  /// several spellings; the spellings of one part are one value.
  /// </summary>
  public enum InventoryType {
    NONE = 0,
    CONSUMABLE = 1,
    MATERIAL = 2,
    EQUIPMENT = 3,
    CRAFTING_MATERIALS = MATERIAL,
    All = 5,
    Consumables = CONSUMABLE,
    Craftingmaterial = MATERIAL,
    Equipment = EQUIPMENT,
    InventoryConsumable = CONSUMABLE,
    ItMaterial = MATERIAL,
    Materials = MATERIAL,
    _CONSUMABLE = CONSUMABLE
  }
}
